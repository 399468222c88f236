// A stand-in of the Unity engine, not Unity itself: bodies, box colliders, contacts, the character
// controller and the nav agent, written from the scripts' calls. Boxes are axis-aligned; a body's box
// is swept over its move of the frame, so fast bodies do not pass through.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None,
        FreezeAll
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        internal void Step(float deltaTime)
        {
            if (constraints == RigidbodyConstraints.FreezeAll)
                return;
            if (useGravity)
                velocity.y -= 9.81f * deltaTime;
            transform.position += velocity * deltaTime;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal Vector3 lastCenter;
        internal int lastFrame = -10;

        internal virtual Vector3 HalfSize => Vector3.zero;

        internal Vector3 WorldCenter => transform.position + transform.rotation * center;

        internal Vector3 Min => WorldCenter - HalfSize;

        internal Vector3 Max => WorldCenter + HalfSize;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 HalfSize => size / 2;
    }

    public class CharacterController : Collider
    {
        internal float radius = 0.5f;
        internal float height = 2f;

        public bool isGrounded { get; private set; }

        public Vector3 velocity { get; private set; }

        internal override Vector3 HalfSize => new Vector3(radius, height / 2, radius);

        /// <summary>Moves by motion; a fall stops on top of a solid collider below.</summary>
        public void Move(Vector3 motion)
        {
            // Sideways and upward moves pass through colliders here, and no CollisionFlags are
            // returned. Unity's controller stops at or slides along anything in the way and
            // honours its step offset and slope limit.
            Vector3 start = transform.position;
            float bottom = Min.y;
            transform.position = start + motion;
            isGrounded = false;
            float lift = float.NegativeInfinity;
            if (motion.y <= 0)
                foreach (Collider c in Physics.Live())
                    if (!c.isTrigger && c.gameObject != gameObject && Overlaps(c, 0) && Overlaps(c, 2)
                        && bottom >= c.Max.y - 0.01f && Min.y <= c.Max.y + 0.01f)
                        lift = Math.Max(lift, c.Max.y - Min.y);
            if (lift > float.NegativeInfinity)
            {
                transform.position += new Vector3(0, lift, 0);
                isGrounded = true;
            }
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
        }

        bool Overlaps(Collider other, int axis) =>
            Physics.Axis(Min, axis) < Physics.Axis(other.Max, axis) && Physics.Axis(Max, axis) > Physics.Axis(other.Min, axis);
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        internal static List<Collider> Live() => Engine.Live<Collider>().FindAll(c => c.enabled);

        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            ignored.Add((layer1, layer2));
            ignored.Add((layer2, layer1));
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().FindAll(c =>
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    return false;
                Vector3 nearest = Vector3.Min(Vector3.Max(position, c.Min), c.Max);
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
        }

        static bool IsBody(Collider c) => c is CharacterController || c.GetComponent<Rigidbody>() != null;

        /// <summary>
        /// The share of the frame's relative move at which two boxes first touch, or -1 if they don't.
        /// </summary>
        static float Sweep(Collider a, Collider b)
        {
            Vector3 half = a.HalfSize + b.HalfSize;
            Vector3 start = a.lastCenter - b.lastCenter;
            Vector3 move = a.WorldCenter - a.lastCenter - (b.WorldCenter - b.lastCenter);
            float enter = 0, exit = 1;
            for (int axis = 0; axis < 3; axis++)
            {
                float s = Axis(start, axis), d = Axis(move, axis), h = Axis(half, axis);
                if (Math.Abs(d) < 1e-6f)
                {
                    if (Math.Abs(s) > h)
                        return -1;
                    continue;
                }
                float t1 = (-h - s) / d, t2 = (h - s) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
                if (enter > exit)
                    return -1;
            }
            return enter;
        }

        /// <summary>Sends OnTriggerEnter or OnCollisionEnter to both sides of each pair that began to touch.</summary>
        internal static void Contacts()
        {
            List<Collider> colliders = Live();
            foreach (Collider c in colliders)
                if (c.lastFrame != Engine.frame - 1)
                    c.lastCenter = c.WorldCenter;
            var now = new HashSet<(Collider, Collider)>();
            var begun = new List<(Collider, Collider, float)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(IsBody(a) || IsBody(b)) || ignored.Contains((a.gameObject.layer, b.gameObject.layer)))
                        continue;
                    float t = Sweep(a, b);
                    if (t < 0)
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        begun.Add((a, b, t));
                }
            touching = now;
            var movedBack = new HashSet<Collider>();
            foreach ((Collider a, Collider b, float t) in begun)
                foreach (Collider c in new[] { a, b })
                {
                    // A fast body stops where it first touched, as a continuous contact would find it.
                    Rigidbody body = c.GetComponent<Rigidbody>();
                    // This setback also applies to bodies that merely entered a trigger, and it
                    // leaves their velocity unchanged. In Unity a trigger never stops a body, and
                    // a solid contact changes velocity through the solver.
                    if (body != null && body.constraints != RigidbodyConstraints.FreezeAll && movedBack.Add(c))
                        c.transform.position -= (c.WorldCenter - c.lastCenter) * (1 - t);
                }
            foreach (Collider c in colliders)
            {
                c.lastCenter = c.WorldCenter;
                c.lastFrame = Engine.frame;
            }
            foreach ((Collider a, Collider b, float t) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
                else
                {
                    // A CharacterController against a solid collider gets OnCollisionEnter here
                    // too, where Unity sends it OnControllerColliderHit instead.
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;

        Vector3? destination;
        Vector3 lastVelocity, setVelocity;
        bool velocitySet;

        /// <summary>The last move over its time; a value set by a script is the next move.</summary>
        public Vector3 velocity
        {
            get { return lastVelocity; }
            set
            {
                setVelocity = value;
                velocitySet = true;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            // Always true here, since there is no nav mesh. Unity returns false when the path
            // request cannot be made.
            return true;
        }

        /// <summary>Walks straight along the ground toward the destination until within the stopping distance.</summary>
        internal void Step(float deltaTime)
        {
            Vector3 move = Vector3.zero;
            if (velocitySet)
                move = setVelocity * deltaTime;
            else if (destination.HasValue)
            {
                Vector3 way = destination.Value - transform.position;
                way.y = 0;
                if (way.magnitude > stoppingDistance)
                    move = way.normalized * Math.Min(speed * deltaTime, way.magnitude);
            }
            velocitySet = false;
            transform.position += move;
            lastVelocity = deltaTime > 0 ? move / deltaTime : Vector3.zero;
        }
    }
}
