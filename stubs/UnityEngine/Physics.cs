// Stand-in for the engine's physics queries: Physics.Raycast against the enabled box colliders of active
// objects, RaycastHit, Collider, BoxCollider and CharacterController.Move (moves the transform, no collision).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    [Flags]
    public enum CollisionFlags { None = 0 }

    public class CharacterController : Collider
    {
        public Vector3 velocity { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? motion / dt : Vector3.zero;
            return CollisionFlags.None;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // The nearest enabled BoxCollider of an active object along the ray, within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            bool found = false;
            float best = maxDistance;
            // No layer is checked here, so boxes on the Ignore Raycast layer are hit. Unity's
            // default layer mask for this overload skips that layer.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Vector3 point, normal;
                if (!Intersect(box, origin, dir, out point, out normal)) continue;
                float dist = Vector3.Distance(origin, point);
                if (dist > best) continue;
                best = dist;
                found = true;
                hitInfo = new RaycastHit { collider = box, point = point, normal = normal, distance = dist };
            }
            return found;
        }

        // Slab test in the box's local space; the hit is turned back into world space.
        static bool Intersect(BoxCollider box, Vector3 origin, Vector3 dir, out Vector3 point, out Vector3 normal)
        {
            Transform t = box.transform;
            point = normal = Vector3.zero;
            Vector3 o = t.InverseTransformPoint(origin) - box.center;
            Vector3 d = t.InverseTransformPoint(origin + dir) - box.center - o;
            Vector3 half = box.size * 0.5f;
            float tMin = 0f, tMax = float.PositiveInfinity;
            int axisIn = -1;
            float signIn = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -half[i] || o[i] > half[i]) return false;
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
                float sign = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sign = 1f; }
                if (t1 > tMin) { tMin = t1; axisIn = i; signIn = sign; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (axisIn < 0) return false; // the ray starts inside the box: the engine reports no hit
            point = t.TransformPoint(o + d * tMin + box.center);
            Vector3 n = Vector3.zero;
            n[axisIn] = signIn;
            normal = t.TransformDirection(n).normalized;
            return true;
        }
    }
}
