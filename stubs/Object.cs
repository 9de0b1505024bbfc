// Stand-in of the Unity engine (Unity 4 API): objects, game objects, components and scripts.
// Not Unity's code; it does only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;

        public string name { get; set; }

        // A destroyed object equals null and is false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.mDestroyed;
            bool bNull = (object)b == null || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Player.sDestroyed.Add(obj);
            }
        }

        /// <summary>
        /// The original is cast to GameObject, so cloning a component throws here, unlike Unity.
        /// The clone is built without AddComponent, so its scripts get no Awake at instantiation,
        /// as Unity would send; they keep the original's awoken flag.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject aClone = ((GameObject)original).Clone(null);
            aClone.name = original.name + "(Clone)";
            aClone.transform.position = position;
            aClone.transform.rotation = rotation;
            return aClone;
        }

        // Only game objects are asked for: the active ones of the scene.
        public static Object[] FindObjectsOfType(Type type)
        {
            return Player.sObjects.Where(o => o.activeInHierarchy).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        bool mActiveSelf = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true)
        {
        }

        GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
            {
                transform = (Transform)AddComponent(typeof(Transform));
            }
            Player.sObjects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return !mDestroyed && mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool aWasActive = activeInHierarchy;
            mActiveSelf = value;
            if (!aWasActive && activeInHierarchy)
            {
                // Only Awake is sent; Unity also sends OnEnable each time an object turns active,
                // and this code sends nothing of that kind.
                Awaken();
            }
        }

        // Awake goes to each script once, when its object first turns active.
        void Awaken()
        {
            foreach (MonoBehaviour aScript in mComponents.OfType<MonoBehaviour>().ToList())
            {
                if (!aScript.mAwoken)
                {
                    aScript.mAwoken = true;
                    aScript.Send("Awake");
                }
            }
            foreach (Transform aChild in transform.mChildren.ToList())
            {
                if (aChild.gameObject.activeInHierarchy)
                {
                    aChild.gameObject.Awaken();
                }
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)mComponents.FirstOrDefault(c => c is T && !c.mDestroyed);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Finds the class by name in the loaded assemblies, as Unity 4's AddComponent("Name").
        public Component AddComponent(string className)
        {
            Type aType = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
                .First(t => t != null && typeof(Component).IsAssignableFrom(t));
            return AddComponent(aType);
        }

        Component AddComponent(Type type)
        {
            Component aComponent = (Component)Activator.CreateInstance(type);
            aComponent.gameObject = this;
            mComponents.Add(aComponent);
            if (transform != null && activeInHierarchy)
            {
                Awaken();
            }
            return aComponent;
        }

        public static GameObject Find(string name)
        {
            // The name is matched whole; unlike Unity, a name with "/" is not taken as a path
            // through the hierarchy.
            return Player.sObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        // A deep copy: tag, activity, components with their values, and children.
        internal GameObject Clone(Transform parent)
        {
            GameObject aClone = new GameObject(name, false);
            aClone.tag = tag;
            aClone.mActiveSelf = mActiveSelf;
            foreach (Component aComponent in mComponents)
            {
                aClone.mComponents.Add(aComponent.CloneFor(aClone));
            }
            aClone.transform = aClone.GetComponent<Transform>();
            aClone.transform.mParent = parent;
            foreach (Transform aChild in transform.mChildren)
            {
                aClone.transform.mChildren.Add(aChild.gameObject.Clone(aClone.transform).transform);
            }
            return aClone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public AudioSource audio { get { return gameObject.audio; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            Component aCopy = (Component)MemberwiseClone();
            aCopy.gameObject = owner;
            return aCopy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: switching it sends no OnEnable or OnDisable, as Unity's enabled
        /// would.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> sMessages = new Dictionary<(Type, string), MethodInfo>();

        internal bool mAwoken;
        internal bool mStarted;

        internal bool Alive { get { return enabled && !mDestroyed && gameObject.activeInHierarchy; } }

        // Calls a message method, private or public, when the script has one.
        internal void Send(string message, params object[] args)
        {
            MethodInfo aMethod;
            if (!sMessages.TryGetValue((GetType(), message), out aMethod))
            {
                aMethod = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                sMessages[(GetType(), message)] = aMethod;
            }
            // As in Unity, a script's exception is logged and the frame goes on.
            try
            {
                aMethod?.Invoke(this, aMethod.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + GetType().Name + "." + message);
            }
        }

        // Runs to its first yield now; the rest runs after Update in later frames.
        public void StartCoroutine(IEnumerator routine)
        {
            Player.Resume(new Player.Coroutine { mOwner = this, mRoutine = routine });
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Local values stay as they are when the parent changes.
        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (mParent != null)
                {
                    mParent.mChildren.Remove(this);
                }
                // Unlike Unity, where assigning parent keeps the world position, rotation and
                // scale and changes the local values instead.
                mParent = value;
                if (value != null)
                {
                    value.mChildren.Add(this);
                }
            }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition); }
            set
            {
                if (mParent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 aLocal = Quaternion.Inverse(mParent.rotation) * (value - mParent.position);
                Vector3 aScale = mParent.lossyScale;
                localPosition = new Vector3(aLocal.x / aScale.x, aLocal.y / aScale.y, aLocal.z / aScale.z);
            }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // Setting it turns the object the shortest way so that its x axis points along the value.
        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set
            {
                float aLength = value.magnitude;
                if (aLength == 0)
                {
                    rotation = Quaternion.identity;
                    return;
                }
                Vector3 aTo = value * (1 / aLength);
                Vector3 aAxis = Vector3.Cross(Vector3.right, aTo);
                if (aAxis.magnitude < 1e-6f)
                {
                    aAxis = Vector3.forward;
                }
                float aAngle = (float)Math.Acos(Mathf.Clamp(aTo.x, -1, 1)) * Mathf.Rad2Deg;
                rotation = Quaternion.AngleAxis(aAngle, aAxis);
            }
        }

        // Unity 4's two-argument form: about the axis through the object's own position, angle in
        // radians.
        public void RotateAround(Vector3 axis, float angle)
        {
            rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
        }

        public Transform FindChild(string name)
        {
            return mChildren.FirstOrDefault(c => c.gameObject.name == name);
        }

        internal override Component CloneFor(GameObject owner)
        {
            Transform aCopy = (Transform)base.CloneFor(owner);
            aCopy.mChildren = new List<Transform>();
            return aCopy;
        }
    }
}
