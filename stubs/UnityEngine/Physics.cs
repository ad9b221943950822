// Stand-in for the Unity engine's Physics: rays cast against the box colliders of the active
// objects (the only shape the game gives its clickable objects); the nearest hit counts.
namespace UnityEngine
{
    public static class Physics
    {
        const int IgnoreRaycastLayer = 1 << 2;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, ~IgnoreRaycastLayer); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool hit = false;
            foreach (BoxCollider box in EngineLoop.FindObjects(typeof(BoxCollider), false))
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                if (!Intersect(box, ray, out float distance) || distance > maxDistance || (hit && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = box, distance = distance };
                hit = true;
            }
            return hit;
        }

        /// <summary>The distance along the ray to the box, found in the box's own space (a slab
        /// test): the ray's points map linearly into that space, so the distance is the same.</summary>
        static bool Intersect(BoxCollider box, Ray ray, out float distance)
        {
            var t = box.transform;
            var o = t.InverseTransformPoint(ray.origin);
            var d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            var min = box.center - box.size * 0.5f;
            var max = box.center + box.size * 0.5f;
            float near = 0f, far = float.PositiveInfinity;
            distance = 0f;
            if (!Slab(o.x, d.x, min.x, max.x, ref near, ref far) || !Slab(o.y, d.y, min.y, max.y, ref near, ref far)
                || !Slab(o.z, d.z, min.z, max.z, ref near, ref far)) return false;
            distance = near;
            return true;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (System.Math.Abs(direction) < 1e-8f) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }
}
