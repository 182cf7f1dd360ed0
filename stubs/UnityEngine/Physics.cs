// Stand-in for Unity's physics: collider shapes with world bounds, per-frame trigger/collision messages
// for overlapping pairs, raycasts, a simple Rigidbody, CharacterController and a straight-line NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal bool Live => enabled && !destroyed && go.live;
        // Round shapes are a segment a-b swept by radius r in world space.
        internal virtual void Segment(out Vector3 a, out Vector3 b, out float r) { a = b = transform.position; r = 0; }
        internal virtual Vector3 Closest(Vector3 p)
        {
            Segment(out var a, out var b, out var r);
            var ab = b - a;
            float k = ab.sqrMagnitude < 1e-12f ? 0 : Math.Clamp(Vector3.Dot(p - a, ab) / ab.sqrMagnitude, 0f, 1f);
            var s = a + ab * k;
            var d = p - s;
            float m = d.magnitude;
            return m <= r ? p : s + d * (r / m);
        }
        public virtual Bounds bounds
        {
            get
            {
                Segment(out var a, out var b, out var r);
                var e = new Vector3(r, r, r);
                return Bounds.MinMax(Vector3.Min(a, b) - e, Vector3.Max(a, b) + e);
            }
        }
        internal static void Capsule(Transform t, Vector3 center, float radius, float height, out Vector3 a, out Vector3 b, out float r)
        {
            var s = t.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            var h = t.rotation * Vector3.up * Math.Max(0, height * Math.Abs(s.y) / 2 - r);
            var c = t.TransformPoint(center);
            a = c + h; b = c - h;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        internal override Vector3 Closest(Vector3 p)
        {
            var l = transform.InverseTransformPoint(p);
            Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
            return transform.TransformPoint(Vector3.Max(lo, Vector3.Min(hi, l)));
        }
        public override Bounds bounds
        {
            get
            {
                Vector3 h = size * 0.5f, min = new Vector3(1, 1, 1) * float.MaxValue, max = -min;
                for (int i = 0; i < 8; i++)
                {
                    var w = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                    min = Vector3.Min(min, w); max = Vector3.Max(max, w);
                }
                return Bounds.MinMax(min, max);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal override void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            var s = transform.lossyScale;
            a = b = transform.TransformPoint(center);
            r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public Vector3 center { get; set; }
        internal override void Segment(out Vector3 a, out Vector3 b, out float r) => Capsule(transform, center, radius, height, out a, out b, out r);
    }

    /// <summary>
    /// Empty here, unlike Unity's CollisionFlags with None, Sides, Above and Below, so Move can
    /// only return the default value.
    /// </summary>
    public enum CollisionFlags { }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;
        public Vector3 center { get; set; }
        [field: NonSerialized] public Vector3 velocity { get; private set; }
        internal override void Segment(out Vector3 a, out Vector3 b, out float r) => Capsule(transform, center, radius, height, out a, out b, out r);
        public CollisionFlags Move(Vector3 motion)
        {
            // Moves straight through colliders with no blocking or sliding, unlike Unity's
            // CharacterController.Move, which stops at them and reports touched sides in the
            // returned flags.
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            return default;
        }
        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0;
            // No gravity is applied and true is always returned, whereas Unity's SimpleMove adds
            // gravity and returns whether the controller is grounded.
            Move(speed * Time.deltaTime);
            velocity = speed;
            return true;
        }
    }

    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        [field: NonSerialized] public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Quaternion rotation => transform.rotation;
        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime); }
        public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force, ForceMode.Force);
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
        internal override void Step(float realDt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
        }
    }

    public struct ContactPoint
    {
        public Collider otherCollider { get; internal set; }
        internal Vector3 point;
    }

    public class Collision
    {
        readonly Collider other;
        internal Collision(Collider other, Vector3 point) { this.other = other; contacts = new[] { new ContactPoint { otherCollider = other, point = point } }; }
        public GameObject gameObject => other.go;
        public ContactPoint[] contacts { get; }
    }

    public class Physics
    {
        /// <summary>
        /// A fixed value in this stub; Unity's Physics.gravity can also be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        internal static void Reset() { touching.Clear(); ignored.Clear(); }

        // The project's layer collision matrix: pairs of layers whose colliders never meet.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var k = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(k); else ignored.Remove(k);
        }

        // Sphere tracing along the ray against every live collider in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            // Only hitInfo.point is filled in; Unity's RaycastHit also carries the hit collider,
            // normal and distance.
            hitInfo = default;
            bool hit = false;
            foreach (var c in Engine.builtins.OfType<Collider>().Where(c => c.Live && (layerMask & (1 << c.go.layer)) != 0))
            {
                float t = 0;
                for (int i = 0; i < 64 && t <= distance; i++)
                {
                    var p = ray.origin + ray.direction * t;
                    var q = c.Closest(p);
                    float d = (q - p).magnitude;
                    if (d < 1e-3f + t * 1e-6f) { distance = t; hit = true; hitInfo.point = q; break; }
                    t += d;
                }
            }
            return hit;
        }

        // Alternating projection between two convex shapes: it meets in a common point only if they overlap.
        static bool Touch(Collider a, Collider b, Vector3 p, out Vector3 at)
        {
            for (int i = 0; i < 16; i++)
            {
                var q = b.Closest(p);
                var p2 = a.Closest(q);
                if ((p2 - q).sqrMagnitude < 1e-6f) { at = q; return true; }
                if ((p2 - p).sqrMagnitude < 1e-10f) break;
                p = p2;
            }
            at = p;
            return false;
        }

        internal static void Contacts()
        {
            var cs = Engine.builtins.OfType<Collider>().Where(c => c.Live).Select(c => (c, b: c.bounds)).OrderBy(x => x.b.min.x).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var events = new List<(Collider a, Collider b, Vector3 p, bool stay)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count && cs[j].b.min.x <= cs[i].b.max.x; j++)
                {
                    var (a, ab) = cs[i];
                    var (b, bb) = cs[j];
                    // Pairs meet here with no Rigidbody on either side, unlike Unity, where
                    // trigger and collision messages need a Rigidbody on at least one of the two.
                    if (a.go == b.go || ignored.Contains((Math.Min(a.go.layer, b.go.layer), Math.Max(a.go.layer, b.go.layer))) || ab.min.y > bb.max.y || bb.min.y > ab.max.y || ab.min.z > bb.max.z || bb.min.z > ab.max.z
                        || !Touch(a, b, ab.center, out var p)) continue;
                    var key = a.id < b.id ? (a, b) : (b, a);
                    now.Add(key);
                    events.Add((a, b, p, touching.Contains(key)));
                }
            var gone = touching.Where(k => !now.Contains(k) && k.Item1.Live && k.Item2.Live).ToList();
            touching = now;
            foreach (var (a, b, p, stay) in events)
                if (a.isTrigger || b.isTrigger)
                {
                    var n = stay ? "OnTriggerStay" : "OnTriggerEnter";
                    Engine.Send(a.go, n, b, true);
                    Engine.Send(b.go, n, a, true);
                }
                else
                {
                    var n = stay ? "OnCollisionStay" : "OnCollisionEnter";
                    Engine.Send(a.go, n, new Collision(b, p), true);
                    Engine.Send(b.go, n, new Collision(a, p), true);
                }
            // Only OnTriggerExit is sent; Unity also sends OnCollisionExit when colliding pairs
            // part.
            foreach (var (a, b) in gone)
                if (a.isTrigger || b.isTrigger) { Engine.Send(a.go, "OnTriggerExit", b, true); Engine.Send(b.go, "OnTriggerExit", a, true); }
        }
    }

    public class NavMeshPath { }

    public class NavMeshAgent : Behaviour
    {
        [NonSerialized] Vector3 dest;
        [NonSerialized] bool going, stopped;
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public float baseOffset { get; set; }
        public bool SetDestination(Vector3 target) { dest = target; going = true; return true; }
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;
        public void Move(Vector3 offset) => transform.position += offset;
        /// <summary>
        /// Always true and the path is left unfilled, whereas Unity's CalculatePath reports whether
        /// a path exists and fills it in.
        /// </summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) => true;
        // Walks straight on the horizontal plane, facing where it goes, until within stoppingDistance.
        internal override void Step(float realDt)
        {
            if (!going || stopped) return;
            var d = dest - transform.position;
            d.y = 0;
            float m = d.magnitude, step = Math.Min(speed * Time.deltaTime, m - stoppingDistance);
            if (step <= 0) return;
            d /= m;
            transform.position += d * step;
            transform.rotation = Quaternion.LookRotation(d);
        }
    }
}
