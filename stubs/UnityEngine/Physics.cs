// Stands in for Unity's physics, kept small: ray casts against sphere and box colliders; Rigidbody keeps values.
using System;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    [Serializable]
    public struct LayerMask
    {
        int mask;
        public int value => mask;
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            if (isDead || !enabled || !gameObject.activeInHierarchy) return false;
            return Hit(ray, maxDistance, out hitInfo);
        }

        internal bool Hit(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            if (!Intersect(ray, out float t, out Vector3 normal) || t > maxDistance) return false;
            hit = new RaycastHit { point = ray.GetPoint(t), normal = normal, distance = t, collider = this };
            return true;
        }

        internal virtual bool Intersect(Ray ray, out float t, out Vector3 normal) { t = 0; normal = Vector3.zero; return false; }

        // The ray in local space: a point moves by ld per world unit, so t stays the world distance.
        internal void Local(Ray ray, out Vector3 lo, out Vector3 ld)
        {
            lo = transform.InverseTransformPoint(ray.origin);
            ld = transform.InverseTransformPoint(ray.origin + ray.direction) - lo;
        }

        internal bool LocalBox(Ray ray, Vector3 center, Vector3 size, out float t, out Vector3 normal)
        {
            Local(ray, out Vector3 o, out Vector3 d);
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int axis = 0;
            t = 0; normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - size[i] / 2, hi = center[i] + size[i] / 2;
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo || o[i] > hi) return false; continue; }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > enter) { enter = t1; axis = i; }
                exit = Math.Min(exit, t2);
            }
            if (enter > exit || enter < 0f) return false;
            Vector3 n = Vector3.zero;
            n[axis] = d[axis] > 0 ? -1f : 1f;
            t = enter;
            normal = transform.TransformDirection(n).normalized;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Intersect(Ray ray, out float t, out Vector3 normal)
        {
            Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            t = SphereHit(ray.origin, ray.direction, c, r);
            normal = t >= 0 ? (ray.GetPoint(t) - c).normalized : Vector3.zero;
            return t >= 0;
        }

        // Distance to the first entry into the sphere, or -1 (a ray starting inside does not hit, as in Unity).
        internal static float SphereHit(Vector3 o, Vector3 d, Vector3 c, float r)
        {
            Vector3 oc = o - c;
            float a = Vector3.Dot(d, d), b = Vector3.Dot(oc, d), cc = Vector3.Dot(oc, oc) - r * r;
            float disc = b * b - a * cc;
            if (disc < 0 || cc < 0) return -1f;
            float t = (-b - (float)Math.Sqrt(disc)) / a;
            return t >= 0 ? t : -1f;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override bool Intersect(Ray ray, out float t, out Vector3 normal) => LocalBox(ray, center, size, out t, out normal);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, freezeRotation;
        /// <summary>
        /// The force and torque methods have empty bodies and change nothing, whereas Unity applies
        /// them to the body during its physics step.
        /// </summary>
        public void AddForce(float x, float y, float z) { }
        public void AddRelativeForce(float x, float y, float z) { }
        public void AddTorque(float x, float y, float z) { }
        public void AddRelativeTorque(float x, float y, float z) { }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool any = false;
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (Component c in go.comps)
                    if (c is Collider col && col.enabled && col.Hit(ray, maxDistance, out RaycastHit h) && (!any || h.distance < hitInfo.distance))
                    {
                        hitInfo = h;
                        any = true;
                    }
            }
            return any;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
    }
}
