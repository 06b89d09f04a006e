// Stand-in for Unity's physics and cameras (UnityEngine.Collider, Rigidbody, Collision,
// ContactPoint, Physics, Ray, RaycastHit, Camera). Not a physics engine: every collider is an
// axis-aligned box of `size` centred on its transform, rigidbodies only move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public bool useGravity = true;

        /// <summary>A force over one of Unity's fixed steps (0.02 s).</summary>
        public void AddForce(Vector3 force) => velocity += force / mass * 0.02f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main =>
            Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        /// <summary>The ray from the camera through a screen point, in pixels from the bottom-left.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height,
                (position.y / Screen.height * 2 - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Moves the rigidbodies, then sends OnCollisionEnter, or OnTriggerEnter when either box is a
        /// trigger, to both sides of each new overlap; OnTriggerStay every frame a trigger pair
        /// overlaps, OnTriggerExit when it parts.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * deltaTime;
                body.transform.position += body.velocity * deltaTime;
            }
            List<Collider> colliders = Engine.Live<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j]))
                        now.Add(colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]));
            foreach ((Collider a, Collider b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!touching.Contains((a, b)))
                {
                    if (trigger) Both(a, b, "OnTriggerEnter");
                    else
                    {
                        Engine.SendMessage(a.gameObject, "OnCollisionEnter", Contact(a, b));
                        Engine.SendMessage(b.gameObject, "OnCollisionEnter", Contact(b, a));
                    }
                }
                if (trigger) Both(a, b, "OnTriggerStay");
            }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Both(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Both(Collider a, Collider b, string message)
        {
            Engine.SendMessage(a.gameObject, message, b);
            Engine.SendMessage(b.gameObject, message, a);
        }

        static bool Overlap(Collider a, Collider b)
        {
            for (int axis = 0; axis < 3; axis++)
                if (a.min[axis] >= b.max[axis] || b.min[axis] >= a.max[axis]) return false;
            return true;
        }

        /// <summary>The collision as self sees it: the point in the middle of the overlap, the normal pointing from other to self.</summary>
        static Collision Contact(Collider self, Collider other)
        {
            float[] point = new float[3], normal = new float[3];
            float least = float.MaxValue;
            int leastAxis = 0;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = Math.Max(self.min[axis], other.min[axis]), high = Math.Min(self.max[axis], other.max[axis]);
                point[axis] = (low + high) / 2;
                if (high - low < least) { least = high - low; leastAxis = axis; }
            }
            normal[leastAxis] = self.transform.position[leastAxis] >= other.transform.position[leastAxis] ? 1 : -1;
            return new Collision
            {
                gameObject = other.gameObject,
                contacts = new[] { new ContactPoint { point = new Vector3(point[0], point[1], point[2]), normal = new Vector3(normal[0], normal[1], normal[2]) } }
            };
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) =>
            Raycast(new Ray(origin, direction), out _, maxDistance);

        /// <summary>The nearest box that the ray enters within maxDistance; a box that holds the origin is not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider c in Engine.Live<Collider>().Where(c => c.enabled))
            {
                float enter = float.MinValue, exit = float.MaxValue;
                int enterAxis = -1;
                for (int axis = 0; axis < 3 && enter <= exit; axis++)
                {
                    float o = ray.origin[axis], d = ray.direction[axis], low = c.min[axis], high = c.max[axis];
                    if (Math.Abs(d) < 1e-7f)
                    {
                        if (o < low || o > high) exit = float.MinValue;
                        continue;
                    }
                    float t1 = Math.Min((low - o) / d, (high - o) / d), t2 = Math.Max((low - o) / d, (high - o) / d);
                    if (t1 > enter) { enter = t1; enterAxis = axis; }
                    exit = Math.Min(exit, t2);
                }
                if (enterAxis < 0 || enter > exit || enter < 0 || enter > nearest) continue;
                nearest = enter;
                float[] normal = new float[3];
                normal[enterAxis] = ray.direction[enterAxis] > 0 ? -1 : 1;
                hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter, normal = new Vector3(normal[0], normal[1], normal[2]) };
            }
            return hitInfo.collider != null;
        }
    }
}
