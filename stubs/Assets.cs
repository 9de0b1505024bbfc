// Stand-in of the Unity engine (Unity 4 API): renderers, textures, sounds, text assets, Resources and
// PlayerPrefs. Not Unity's code; nothing is drawn or heard, the host prints what would be.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component CloneFor(GameObject owner)
        {
            Renderer aCopy = (Renderer)base.CloneFor(owner);
            aCopy.material = new Material { mainTexture = material.mainTexture };
            return aCopy;
        }
    }

    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        // Nothing is heard: the play is printed, with the listener's volume.
        public void Play()
        {
            Debug.Log("sound: " + (clip == null ? "none" : clip.name) + (AudioListener.volume == 0 ? " (muted)" : string.Empty));
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Resources
    {
        internal static string sFolder;
        internal static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

        // An asset registered under the path, else Resources/<path> with its extension; null when
        // there is none. The same path always gives the same asset.
        public static Object Load(string path)
        {
            Object aAsset;
            if (sAssets.TryGetValue(path, out aAsset))
            {
                return aAsset;
            }
            string aFile = Path.Combine(sFolder, path);
            string aName = Path.GetFileName(path);
            if (File.Exists(aFile + ".png"))
            {
                byte[] aHeader = File.ReadAllBytes(aFile + ".png");
                aAsset = new Texture2D(BigEndian(aHeader, 16), BigEndian(aHeader, 20)) { name = aName };
            }
            else if (File.Exists(aFile + ".wav"))
            {
                aAsset = new AudioClip { name = aName };
            }
            else
            {
                string aText = new[] { ".xml", ".txt" }.Select(e => aFile + e).FirstOrDefault(File.Exists);
                if (aText == null)
                {
                    return null;
                }
                aAsset = new TextAsset { name = aName, text = File.ReadAllText(aText) };
            }
            sAssets[path] = aAsset;
            return aAsset;
        }

        static int BigEndian(byte[] bytes, int start)
        {
            return bytes[start] << 24 | bytes[start + 1] << 16 | bytes[start + 2] << 8 | bytes[start + 3];
        }
    }

    // Kept as "key=value" lines in the file the host names.
    public static class PlayerPrefs
    {
        internal static string sFile;
        static Dictionary<string, int> sValues;

        static Dictionary<string, int> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = File.Exists(sFile)
                        ? File.ReadAllLines(sFile).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return sValues;
            }
        }

        internal static void Reload()
        {
            sValues = null;
        }

        public static int GetInt(string key)
        {
            int aValue;
            return Values.TryGetValue(key, out aValue) ? aValue : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt rewrites the whole file at once, while Unity writes PlayerPrefs to disk
            // only on quit or PlayerPrefs.Save.
            File.WriteAllLines(sFile, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
