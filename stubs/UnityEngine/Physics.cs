// Stand-in for the Unity engine: colliders and ray casts against the box colliders in the scene (no simulation).
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + dir; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual bool Cast(Ray ray, out RaycastHit hit, float max) { hit = new RaycastHit(); return false; }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Cast(ray, out hitInfo, maxDistance); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override bool Cast(Ray ray, out RaycastHit hit, float max)
        {
            hit = new RaycastHit();
            var o = transform.InverseTransformPoint(ray.origin) - center;
            var d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float near = float.NegativeInfinity, far = float.PositiveInfinity; int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float h = size[i] / 2;
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < -h || o[i] > h) return false; continue; }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
                if (t1 > near) { near = t1; axis = i; }
                far = Math.Min(far, t2);
                if (near > far) return false;
            }
            float at = Math.Max(near, 0);
            if (far < 0) return false;
            var p = ray.GetPoint(at);
            var dist = Vector3.Distance(ray.origin, p);
            if (dist > max) return false;
            var n = Vector3.zero; n[axis] = -Math.Sign(d[axis]);
            hit = new RaycastHit { point = p, distance = dist, normal = transform.TransformDirection(n), collider = this };
            return true;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool any = false;
            foreach (var c in Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
                if (c.Cast(ray, out var h, maxDistance) && (!any || h.distance < hitInfo.distance)) { hitInfo = h; any = true; }
            return any;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        internal virtual bool Cast(Vector2 a, Vector2 b, out float t) { t = 0; return false; }
        public bool OverlapPoint(Vector2 point) { return enabled && Cast(point, point, out var t); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override bool Cast(Vector2 a, Vector2 b, out float t)
        {
            // The box is axis-aligned at the transform position and sized by lossyScale, so
            // rotation is ignored, whereas Unity's BoxCollider2D turns with its transform.
            var c = (Vector2)transform.position + offset; var s = Vector2.Scale(size, transform.lossyScale) / 2;
            float near = 0, far = 1;
            for (int i = 0; i < 2; i++)
            {
                float d = b[i] - a[i], lo = c[i] - s[i], hi = c[i] + s[i];
                if (Math.Abs(d) < 1e-9f) { if (a[i] < lo || a[i] > hi) { t = 0; return false; } continue; }
                float t1 = (lo - a[i]) / d, t2 = (hi - a[i]) / d;
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                near = Math.Max(near, t1); far = Math.Min(far, t2);
            }
            t = near;
            return near <= far;
        }
    }

    public struct RaycastHit2D
    {
        public Vector2 point, normal;
        public float distance, fraction;
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end) { return Linecast(start, end, Physics.DefaultRaycastLayers); }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var best = new RaycastHit2D();
            foreach (var c in Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
                if (c.Cast(start, end, out var t) && (best.collider == null || t < best.fraction))
                {
                    var p = start + (end - start) * t;
                    // The normal is the reversed segment direction, not the surface normal of the
                    // edge that was hit, which is what Unity reports.
                    best = new RaycastHit2D { collider = c, fraction = t, point = p, distance = Vector2.Distance(start, p), normal = (start - end).normalized };
                }
            return best;
        }
    }
}
