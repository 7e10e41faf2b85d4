// Stand-in for Unity's physics: sphere and box colliders (boxes axis-aligned), rigidbodies that only keep drag,
// overlap and ray queries, and the camera's view and rays.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 ClosestPoint(Vector3 p) => p;
        internal virtual float Hit(Ray ray) => -1;
        internal bool Holds(Vector3 p) => Vector3.Distance(ClosestPoint(p), p) < 1e-6f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return d.magnitude <= radius ? p : transform.position + d.normalized * radius;
        }

        internal override float Hit(Ray ray)
        {
            Vector3 m = ray.origin - transform.position;
            float b = Vector3.Dot(m, ray.direction), disc = b * b - Vector3.Dot(m, m) + radius * radius;
            return disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box has no center offset and ignores rotation and scale, unlike Unity's BoxCollider.
        /// SphereCollider likewise has no center offset and does not scale its radius.
        /// </summary>
        Vector3 Min => transform.position - size / 2;
        Vector3 Max => transform.position + size / 2;

        internal override Vector3 ClosestPoint(Vector3 p) => new Vector3(
            Math.Clamp(p.x, Min.x, Max.x), Math.Clamp(p.y, Min.y, Max.y), Math.Clamp(p.z, Min.z, Max.z));

        internal override float Hit(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-9f) { if (o < Min[i] || o > Max[i]) return -1; continue; }
                float t1 = (Min[i] - o) / d, t2 = (Max[i] - o) / d;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }

        internal bool Overlaps(BoxCollider o) =>
            Enumerable.Range(0, 3).All(i => Min[i] <= o.Max[i] && o.Min[i] <= Max[i]);
    }

    public class Rigidbody : Component
    {
        public float drag;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        internal static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider s) return Vector3.Distance(b.ClosestPoint(s.transform.position), s.transform.position) <= s.radius;
            if (b is SphereCollider) return Overlap(b, a);
            return ((BoxCollider)a).Overlaps((BoxCollider)b);
        }

        static bool InMask(Collider c, int mask) => c.enabled && (mask & (1 << c.gameObject.layer)) != 0;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0) =>
            Object.FindObjectsOfType<Collider>().Where(c => InMask(c, layerMask) && Vector3.Distance(c.ClosestPoint(position), position) <= radius).ToArray();

        /// <summary>The nearest hit; a collider that holds the ray's origin is passed over.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.MaxValue, int layerMask = ~0)
        {
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!InMask(c, layerMask) || c.Holds(ray.origin)) continue;
                float t = c.Hit(ray);
                if (t < 0 || t > best) continue;
                best = t;
                hit = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        float HalfHeight => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float Aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// The ray starts at the camera's position, where Unity starts it on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation *
            new Vector3((p.x / Screen.width * 2 - 1) * HalfHeight * Aspect, (p.y / Screen.height * 2 - 1) * HalfHeight, 1));

        internal bool Sees(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = l.z * HalfHeight;
            return l.z > 0.3f && Math.Abs(l.y) <= h && Math.Abs(l.x) <= h * Aspect;
        }
    }
}
