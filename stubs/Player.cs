// Stand-in of the Unity engine: the player loop, and the few calls the host makes to set it up,
// run frames and read what is on screen. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        public const float Step = 0.02f;

        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        internal static readonly List<Object> sDestroyed = new List<Object>();
        internal static readonly List<Drawn> sDrawn = new List<Drawn>();
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
        static float sTime;

        internal class Coroutine
        {
            internal MonoBehaviour mOwner;
            internal IEnumerator mRoutine;
            internal float mResumeAt;
        }

        // Starts a new world: no objects, assets or scenes, and PlayerPrefs read from prefsFile.
        public static void Setup(int width, int height, string resourcesFolder, string prefsFile)
        {
            sObjects.ToList().ForEach(Remove);
            sDestroyed.Clear();
            sDrawn.Clear();
            sCoroutines.Clear();
            sScenes.Clear();
            Resources.sAssets.Clear();
            Resources.sFolder = resourcesFolder;
            PlayerPrefs.sFile = prefsFile;
            PlayerPrefs.Reload();
            Screen.width = width;
            Screen.height = height;
            Input.sButton = Input.sLastButton = Input.sEscape = false;
            Application.sQuit = false;
            Application.sLevelToLoad = null;
            AudioListener.volume = 1;
            sTime = 0;
        }

        // A prefab or other asset that Resources.Load gives for the path; a prefab is no part of a
        // scene.
        public static void RegisterAsset(string path, Object asset)
        {
            Resources.sAssets[path] = asset;
            GameObject aPrefab = asset as GameObject;
            if (aPrefab != null)
            {
                Unlist(aPrefab);
            }
        }

        static void Unlist(GameObject prefab)
        {
            sObjects.Remove(prefab);
            prefab.transform.mChildren.ForEach(c => Unlist(c.gameObject));
        }

        public static void RegisterScene(string name, Action build)
        {
            sScenes[name] = build;
        }

        // Every object goes and the scene registered under the name is built.
        public static void LoadScene(string name)
        {
            sObjects.ToList().ForEach(Remove);
            sCoroutines.Clear();
            Debug.Log("scene: " + name);
            sScenes[name]();
        }

        public static bool QuitRequested { get { return Application.sQuit; } }

        // What the last frame's OnGUI drew.
        public static IList<Drawn> Drawn { get { return sDrawn; } }

        // The active objects whose renderer is on.
        public static IEnumerable<GameObject> Shown
        {
            get { return sObjects.Where(o => o.activeInHierarchy && o.renderer != null && o.renderer.enabled).ToList(); }
        }

        // One frame with the given input; the mouse counts pixels from the bottom left.
        public static void Frame(Vector3 mouse, bool button, bool escape)
        {
            Input.sLastButton = Input.sButton;
            Input.sButton = button;
            Input.sEscape = escape;
            Input.mousePosition = mouse;
            sTime += Step;

            Physics.Step(Step);
            // Scripts that turn active during the frame wait for the next one.
            List<MonoBehaviour> aScripts = sObjects.SelectMany(o => o.mComponents.OfType<MonoBehaviour>()).Where(s => s.Alive).ToList();
            foreach (MonoBehaviour aScript in aScripts.Where(s => !s.mStarted))
            {
                aScript.mStarted = true;
                aScript.Send("Start");
            }
            Call(aScripts, "Update");
            foreach (Coroutine aCoroutine in sCoroutines.ToList())
            {
                if (aCoroutine.mOwner.mDestroyed)
                {
                    sCoroutines.Remove(aCoroutine);
                }
                else if (aCoroutine.mOwner.Alive && sTime >= aCoroutine.mResumeAt)
                {
                    sCoroutines.Remove(aCoroutine);
                    Resume(aCoroutine);
                }
            }
            Call(aScripts, "LateUpdate");
            GUI.BeginFrame();
            Call(aScripts, "OnGUI");

            sDestroyed.ToList().ForEach(Remove);
            sDestroyed.Clear();
            if (Application.sLevelToLoad != null)
            {
                string aLevel = Application.sLevelToLoad;
                Application.sLevelToLoad = null;
                LoadScene(aLevel);
            }
        }

        static void Call(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour aScript in scripts.Where(s => s.Alive))
            {
                aScript.Send(message);
            }
        }

        internal static void SendAll(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour aScript in target.mComponents.OfType<MonoBehaviour>().Where(s => s.Alive).ToList())
            {
                aScript.Send(message, argument);
            }
        }

        // Runs the coroutine to its next yield: WaitForSeconds waits, anything else waits a frame.
        internal static void Resume(Coroutine coroutine)
        {
            if (coroutine.mRoutine.MoveNext())
            {
                WaitForSeconds aWait = coroutine.mRoutine.Current as WaitForSeconds;
                coroutine.mResumeAt = sTime + (aWait == null ? 0 : aWait.mSeconds) - Step / 2;
                sCoroutines.Add(coroutine);
            }
        }

        // A game object goes with its components and children.
        static void Remove(Object target)
        {
            GameObject aObject = target as GameObject;
            if (aObject != null)
            {
                aObject.transform.mChildren.ToList().ForEach(c => Remove(c.gameObject));
                aObject.mComponents.ForEach(c => c.mDestroyed = true);
                sObjects.Remove(aObject);
            }
            target.mDestroyed = true;
        }
    }
}
