// Stand-in for Unity's UnityEngine.Physics and RaycastHit (not the engine): a ray hits the enabled
// box colliders of active objects (each box in its object's own space, as Unity places it), the
// nearest first; other collider shapes are not hit. No simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            List<RaycastHit> hits = Hits(ray.origin, ray.direction, maxDistance);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return Hits(origin, direction.normalized, maxDistance).ToArray();
        }

        // Every box the ray meets within maxDistance, nearest first.
        static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled)
                    continue;
                // In the box's space the ray is origin' + t * direction'; t is the world distance.
                Transform t = box.transform;
                Vector3 o = t.InverseTransformPoint(origin) - box.center;
                Vector3 d = t.InverseTransformPoint(origin + direction) - t.InverseTransformPoint(origin);
                Vector3 half = box.size * 0.5f;
                float near = 0f, far = maxDistance;
                if (!Slab(o.x, d.x, half.x, ref near, ref far) || !Slab(o.y, d.y, half.y, ref near, ref far) || !Slab(o.z, d.z, half.z, ref near, ref far))
                    continue;
                hits.Add(new RaycastHit { point = origin + direction * near, distance = near, collider = box });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        // Narrows [near, far] to where o + t * d lies within -half..half on one axis; false when empty.
        static bool Slab(float o, float d, float half, ref float near, ref float far)
        {
            if (d == 0f)
                return o >= -half && o <= half;
            float t1 = (-half - o) / d, t2 = (half - o) / d;
            if (t1 > t2)
            {
                float s = t1;
                t1 = t2;
                t2 = s;
            }
            near = Mathf.Max(near, t1);
            far = Mathf.Min(far, t2);
            return near <= far;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
