// Stand-in for the Unity engine's physics: rigid bodies integrated in the fixed step (no collision
// solving), box colliders, rays and the collision data the host hands to the scripts.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        /// <summary>
        /// This stub never applies angular velocity, while Unity turns the body by it each physics
        /// step.
        /// </summary>
        public Vector3 angularVelocity;

        Vector3 force;
        Quaternion? nextRotation;

        public void AddRelativeForce(Vector3 relativeForce) => force += transform.rotation * relativeForce;

        public void MoveRotation(Quaternion rotation) => nextRotation = rotation;

        internal void Step(float deltaTime)
        {
            if (nextRotation.HasValue) transform.rotation = nextRotation.Value;
            nextRotation = null;
            if (!isKinematic)
            {
                velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * deltaTime;
                transform.position += velocity * deltaTime;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
        public Collider collider;
        public Transform transform => collider.transform;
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
        public Vector3 impulse;

        public Collision(GameObject gameObject, Vector3 point, Vector3 impulse)
        {
            this.gameObject = gameObject;
            this.impulse = impulse;
            // Every contact gets an upward normal in this stub; Unity reports the real surface
            // normal.
            contacts = new[] { new ContactPoint { point = point, normal = Vector3.up } };
        }

        public Transform transform => gameObject.transform;
        public Collider collider => gameObject.GetComponent<Collider>();
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default;
            var dir = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                if (box.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) continue;
                // Boxes here are axis-aligned and ignore the transform's rotation and scale, where
                // Unity's box collider turns and scales with its object.
                var min = box.transform.position + box.center - box.size / 2;
                var max = box.transform.position + box.center + box.size / 2;
                if (Inside(origin, min, max)) continue;
                if (Intersect(origin, dir, min, max, out float distance) && distance <= best)
                {
                    best = distance;
                    found = true;
                    hitInfo = new RaycastHit { distance = distance, point = origin + dir * distance, collider = box };
                }
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

        static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
            p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;

        static bool Intersect(Vector3 origin, Vector3 dir, Vector3 min, Vector3 max, out float distance)
        {
            float near = 0, far = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }
}
