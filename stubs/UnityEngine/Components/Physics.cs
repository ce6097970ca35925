// Stand-in for UnityEngine.Physics and UnityEngine.RaycastHit (Unity engine): ray casts, sphere
// casts and sphere overlaps against the enabled colliders of active objects in the layer mask,
// each collider standing as a sphere at its transform's position (SphereCollider.radius, else 0.5).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        private Collider hitCollider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            hitCollider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        /// <summary>Where the cast touched the collider's surface, in world space.</summary>
        public Vector3 point { get; set; }
        /// <summary>The collider's surface normal at point.</summary>
        public Vector3 normal { get; set; }
        /// <summary>How far along the cast the hit happened.</summary>
        public float distance { get; set; }
        public Collider collider { get { return hitCollider; } }
        public Transform transform { get { return hitCollider != null ? hitCollider.transform : null; } }
    }

    public static class Physics
    {
        /// <summary>Every layer.</summary>
        public const int AllLayers = ~0;
        /// <summary>Every layer but "Ignore Raycast" (layer 2), the mask scripts pass for an ordinary cast.</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>The nearest collider along the ray within maxDistance. Colliders that the ray
        /// starts inside are not hit, and triggers are hit like any other collider.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = AllLayers)
        {
            return Cast(ray.origin, ray.direction, 0f, maxDistance, layerMask, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = AllLayers)
        {
            return Cast(origin, direction.normalized, 0f, maxDistance, layerMask, out hitInfo);
        }

        /// <summary>Sweeps a sphere of <paramref name="radius"/> along the ray; the first collider it
        /// touches within maxDistance (distance: how far the sphere's centre travelled). Colliders the
        /// sphere overlaps at the start are not hit.</summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = AllLayers)
        {
            return Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, out hitInfo);
        }

        /// <summary>Every collider in the mask whose sphere touches the given sphere, in scene order.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Candidates(layerMask)
                .Where(c => Vector3.Distance(position, c.transform.position) <= radius + c.queryRadius)
                .ToArray();
        }

        private static IEnumerable<Collider> Candidates(int layerMask)
        {
            return Object.FindObjectsOfType<Collider>()
                .Where(c => c && c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        private static bool Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            float nearest = float.PositiveInfinity;
            foreach (Collider c in Candidates(layerMask))
            {
                Vector3 centre = c.transform.position;
                float reach = c.queryRadius + radius;
                // Solve |origin + direction * t - centre| = reach for the smaller t.
                Vector3 m = origin - centre;
                float b = Vector3.Dot(m, direction);
                float outside = Vector3.Dot(m, m) - reach * reach;
                if (outside <= 0f) continue;      // starts inside: not hit
                if (b > 0f) continue;             // centre behind the start
                float disc = b * b - outside;
                if (disc < 0f) continue;          // passes by
                float t = -b - Mathf.Sqrt(disc);
                if (t > maxDistance || t >= nearest) continue;
                Vector3 normal = (origin + direction * t - centre).normalized;
                nearest = t;
                hitInfo = new RaycastHit(c, centre + normal * c.queryRadius, normal, t);
                found = true;
            }
            return found;
        }
    }
}
