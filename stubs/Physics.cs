// Stand-in of the Unity engine (Unity 4 API): camera, colliders, rigidbodies and the little physics
// the scripts need. Not Unity's code: boxes ignore rotation, nothing bounces or stops.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An orthographic camera looking along +z.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject aCamera = Player.sObjects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
                return aCamera == null ? null : aCamera.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Treats the camera as orthographic and unrotated whatever its settings, and adds the
        /// input z to the camera's z; Unity uses the camera's projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aUnitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 aCamera = transform.position;
            return new Vector3(aCamera.x + (position.x - Screen.width / 2f) * aUnitsPerPixel, aCamera.y + (position.y - Screen.height / 2f) * aUnitsPerPixel, aCamera.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

        internal virtual Vector3 Center { get { return transform.position; } }
        internal virtual Vector3 Extents { get { return Vector3.zero; } }

        internal bool Holds(float x, float y)
        {
            Vector3 aCenter = Center, aExtents = Extents;
            return System.Math.Abs(x - aCenter.x) <= aExtents.x && System.Math.Abs(y - aCenter.y) <= aExtents.y;
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 aDistance = Center - other.Center, aReach = Extents + other.Extents;
            return System.Math.Abs(aDistance.x) < aReach.x && System.Math.Abs(aDistance.y) < aReach.y && System.Math.Abs(aDistance.z) < aReach.z;
        }
    }

    // A box scaled by its object's world scale.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override Vector3 Center { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }

        internal override Vector3 Extents
        {
            get
            {
                Vector3 aSize = Vector3.Scale(size, transform.lossyScale);
                return new Vector3(System.Math.Abs(aSize.x), System.Math.Abs(aSize.y), System.Math.Abs(aSize.z)) * 0.5f;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

        // The enabled collider of an active object whose box holds the ray's x and y, nearest the
        // camera.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            // The ray's direction is ignored and only collider is filled in; Unity casts along the
            // direction and also sets point, normal and distance.
            hitInfo = new RaycastHit();
            Collider aNearest = Player.sObjects.SelectMany(o => o.mComponents.OfType<Collider>())
                .Where(c => c.Live && c.Holds(ray.origin.x, ray.origin.y) && c.Center.z - c.Extents.z - ray.origin.z <= distance)
                .OrderBy(c => c.Center.z - c.Extents.z).FirstOrDefault();
            if (aNearest == null)
            {
                return false;
            }
            hitInfo.collider = aNearest;
            return true;
        }

        // Moves each rigidbody, then tells both objects of each overlap that a rigidbody's collider
        // begins.
        internal static void Step(float deltaTime)
        {
            List<Rigidbody> aBodies = Player.sObjects.Where(o => o.activeInHierarchy).SelectMany(o => o.mComponents.OfType<Rigidbody>()).ToList();
            foreach (Rigidbody aBody in aBodies)
            {
                if (aBody.useGravity)
                {
                    aBody.velocity = aBody.velocity + gravity * deltaTime;
                }
                aBody.transform.position = aBody.transform.position + aBody.velocity * deltaTime;
            }
            List<Collider> aColliders = Player.sObjects.SelectMany(o => o.mComponents.OfType<Collider>()).Where(c => c.Live).ToList();
            HashSet<(Collider, Collider)> aTouching = new HashSet<(Collider, Collider)>();
            foreach (Collider aMoving in aBodies.Select(b => b.collider).Where(c => c != null && c.Live))
            {
                foreach (Collider aOther in aColliders)
                {
                    if (aOther == aMoving || aTouching.Contains((aOther, aMoving)) || !aMoving.Overlaps(aOther))
                    {
                        continue;
                    }
                    aTouching.Add((aMoving, aOther));
                    if (sTouching.Contains((aMoving, aOther)) || sTouching.Contains((aOther, aMoving)))
                    {
                        continue;
                    }
                    // Only enter messages are sent; Unity also sends Stay and Exit messages, which
                    // this stub never does.
                    if (aMoving.isTrigger || aOther.isTrigger)
                    {
                        Player.SendAll(aMoving.gameObject, "OnTriggerEnter", aOther);
                        Player.SendAll(aOther.gameObject, "OnTriggerEnter", aMoving);
                    }
                    else
                    {
                        Player.SendAll(aMoving.gameObject, "OnCollisionEnter", new Collision { collider = aOther });
                        Player.SendAll(aOther.gameObject, "OnCollisionEnter", new Collision { collider = aMoving });
                    }
                }
            }
            sTouching = aTouching;
        }
    }
}
