// Stand-in for Unity's physics, written from what the game's scripts call: rigidbodies integrated once a
// frame with gravity, forces and drag; box colliders as boxes along the world axes (rotation and scale left
// out); a moving body stops at a solid collider; raycasts; OnTriggerEnter when a trigger overlap begins.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePosition = 14,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1, drag;
        public bool useGravity = true, isKinematic, freezeRotation;
        public RigidbodyConstraints constraints;

        Vector3 force;

        public void AddForce(Vector3 f) => force += f;

        internal void Step(float dt, List<Collider> colliders)
        {
            Vector3 pushed = force;
            force = Vector3.zero;
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity += Physics.gravity * dt;
            }
            velocity = (velocity + pushed / mass * dt) * Math.Max(0, 1 - drag * dt);
            // Any position bit halts the body on all three axes, unlike Unity, which freezes only
            // the axes whose bits are set.
            if ((constraints & RigidbodyConstraints.FreezePosition) != 0)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 move = velocity * dt;
            Collider own = GetComponent<Collider>();
            if (own && !own.isTrigger)
            {
                // Sweeps the body's box along the move; the first solid box in the way stops it, a contact
                // offset short of touching, and takes the speed along that axis.
                Vector3 half = (own.max - own.min) / 2, center = own.min + half;
                float first = 1;
                int axis = -1;
                foreach (Collider other in colliders.Where(c => c != own && !c.isTrigger))
                {
                    if (Physics.Intersect(center, move, other.min - half, other.max + half, out float t, out int hitAxis) && t <= first)
                    {
                        first = t;
                        axis = hitAxis;
                    }
                }
                if (axis >= 0)
                {
                    float along = move[axis];
                    move *= first;
                    move[axis] -= Math.Sign(along) * 0.01f;
                    velocity[axis] = 0;
                }
            }
            transform.position += move;
        }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract Vector3 min { get; }
        internal abstract Vector3 max { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        internal override Vector3 min => transform.position + center - size / 2;
        internal override Vector3 max => transform.position + center + size / 2;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// A fixed value in this stub, unlike Unity, where Physics.gravity can be assigned.
        /// </summary>
        public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in Host.Live<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Intersect(ray.origin, ray.direction, c.min, c.max, out float t, out _)
                    && t <= maxDistance && (!found || t < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = t };
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Where origin + direction * t first enters the box, for t from 0; a start inside the box is no hit.
        /// </summary>
        internal static bool Intersect(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float t, out int axis)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            t = 0;
            axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-9f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                if (t1 > t2)
                {
                    (t1, t2) = (t2, t1);
                }
                if (t1 > enter)
                {
                    enter = t1;
                    axis = i;
                }
                exit = Math.Min(exit, t2);
            }
            t = enter;
            return axis >= 0 && enter <= exit && enter >= 0;
        }

        internal static void Simulate(float dt)
        {
            List<Collider> colliders = Host.Live<Collider>();
            foreach (Rigidbody body in Host.Live<Rigidbody>())
            {
                body.Step(dt, colliders);
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.gameObject.GetComponentInParent<Rigidbody>(), bodyB = b.gameObject.GetComponentInParent<Rigidbody>();
                    if ((a.isTrigger || b.isTrigger) && (bodyA || bodyB) && bodyA != bodyB && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            // Only OnTriggerEnter is sent, unlike Unity, which also sends
                            // OnTriggerStay and OnTriggerExit, and sends OnCollisionEnter for
                            // contacts between solid colliders.
                            Host.SendAll(a.gameObject, "OnTriggerEnter", b);
                            Host.SendAll(b.gameObject, "OnTriggerEnter", a);
                        }
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
        }
    }
}
