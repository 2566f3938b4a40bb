// Stand-in for Unity's UnityEngine.Physics: ray casts against the box colliders of the running
// objects. A ray that starts inside a box does not hit it, as in Unity.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var found = false;
            var nearest = maxDistance;
            direction = direction.normalized;
            foreach (var gameObject in Engine.Objects)
            {
                if (!gameObject.IsLive) continue;
                foreach (var component in gameObject.Components)
                {
                    // Only enabled box colliders are tested in this stub, while Unity's ray casts
                    // also hit the other collider shapes.
                    if (component is not BoxCollider { enabled: true } box || box.Dying) continue;
                    var toLocal = box.transform.worldToLocalMatrix;
                    var distance = Enter(toLocal.MultiplyPoint3x4(origin), toLocal.MultiplyVector(direction),
                        box.center - box.size * 0.5f, box.center + box.size * 0.5f);
                    if (distance < 0f || distance > nearest) continue;
                    nearest = distance;
                    found = true;
                    hitInfo = new RaycastHit { point = origin + direction * distance, distance = distance, collider = box };
                }
            }
            return found;
        }

        /// <summary>
        /// Distance along the ray to where it enters the box, or -1 when it misses or starts
        /// inside.
        /// </summary>
        private static float Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max)
        {
            var near = float.NegativeInfinity;
            var far = float.PositiveInfinity;
            if (!Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)) return -1f;
            if (!Slab(origin.y, direction.y, min.y, max.y, ref near, ref far)) return -1f;
            if (!Slab(origin.z, direction.z, min.z, max.z, ref near, ref far)) return -1f;
            return near <= far && near >= 0f ? near : -1f;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (Mathf.Abs(direction) < 1e-9f) return origin >= min && origin <= max;
            var t1 = (min - origin) / direction;
            var t2 = (max - origin) / direction;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return true;
        }
    }
}
