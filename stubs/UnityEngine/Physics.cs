// Stand-in for the Unity engine's 2D physics: box colliders and bodies only. Each 0.02 s step
// applies gravity and forces, moves each body so that it does not pass into a solid collider, then
// sends OnCollisionEnter2D / OnTriggerEnter2D for each pair of colliders that starts to touch.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, new Vector3()); }
        }

        internal Rigidbody2D Body
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 center;

        public override Bounds bounds
        {
            get
            {
                var scale = transform.localScale;
                var x = Mathf.Abs(scale.x);
                var y = Mathf.Abs(scale.y);
                var position = transform.position;
                return new Bounds(new Vector3(position.x + center.x * x, position.y + center.y * y, 0), new Vector3(size.x * x, size.y * y, 0));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        /// <summary>
        /// Angular velocity is stored but never turns a body in this stub, unlike Unity, which
        /// rotates a body by it each step.
        /// </summary>
        public float angularVelocity;
        internal Vector2 force;

        public void AddForce(Vector2 added)
        {
            force += added;
        }

        public void AddTorque(float torque)
        {
            angularVelocity += torque / mass * Time.fixedDeltaTime;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// Only "Player" and "Enemy" have layers in this stub (8 and 9), and every other name gives 0,
    /// whereas Unity gives -1 for a name with no layer.
    /// </summary>
    public static class LayerMask
    {
        public static int NameToLayer(string name)
        {
            return name == "Player" ? 8 : name == "Enemy" ? 9 : 0;
        }
    }

    public static class Physics2D
    {
        const float skin = 0.001f;
        const float reach = 0.02f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            // Disabled colliders match here as well, unlike Unity, whose overlap queries skip
            // colliders that are disabled.
            return Host.Live<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Touches(c.bounds, point, radius)).ToArray();
        }

        static bool Touches(Bounds b, Vector2 point, float radius)
        {
            var dx = point.x - System.Math.Max(b.min.x, System.Math.Min(point.x, b.max.x));
            var dy = point.y - System.Math.Max(b.min.y, System.Math.Min(point.y, b.max.y));
            return dx * dx + dy * dy <= radius * radius;
        }

        static float Overlap(Bounds a, Bounds b, int axis, float margin)
        {
            return axis == 0
                ? System.Math.Min(a.max.x, b.max.x) - System.Math.Max(a.min.x, b.min.x) + margin
                : System.Math.Min(a.max.y, b.max.y) - System.Math.Max(a.min.y, b.min.y) + margin;
        }

        static bool Overlaps(Bounds a, Bounds b, float margin)
        {
            return Overlap(a, b, 0, margin) > 0 && Overlap(a, b, 1, margin) > 0;
        }

        internal static void Step(float dt)
        {
            var colliders = Host.Live<Collider2D>().Where(c => c.enabled).ToList();
            var bodies = colliders.ToDictionary(c => c, c => c.Body);
            var swept = colliders.Where(c => bodies[c] != null).ToDictionary(c => c, c => c.bounds);
            foreach (var body in Host.Live<Rigidbody2D>())
            {
                body.velocity += (gravity * body.gravityScale + body.force / body.mass) * dt;
                body.force = new Vector2();
                var own = colliders.Where(c => bodies[c] == body && !c.isTrigger).ToList();
                var others = colliders.Where(c => bodies[c] != body && !c.isTrigger).ToList();
                Move(body, own, others, 1, dt);
                Move(body, own, others, 0, dt);
            }
            var now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
            foreach (var a in colliders.Where(c => bodies[c] != null))
            {
                foreach (var b in colliders)
                {
                    if (bodies[a] == bodies[b] || (bodies[b] != null && a.GetHashCode() > b.GetHashCode())) continue;
                    if (Overlaps(Sweep(swept, a), Sweep(swept, b), reach)) now.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }
            }
            // Only the Enter messages are sent in this stub, while Unity also sends the Stay and
            // Exit messages as a pair keeps touching or comes apart.
            var started = now.Where(p => !touching.Contains(p)).ToList();
            touching = now;
            foreach (var pair in started)
            {
                if (pair.Key.isTrigger || pair.Value.isTrigger)
                {
                    Host.SendLive(pair.Key, "OnTriggerEnter2D", pair.Value);
                    Host.SendLive(pair.Value, "OnTriggerEnter2D", pair.Key);
                }
                else
                {
                    Host.SendLive(pair.Key, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Value.gameObject });
                    Host.SendLive(pair.Value, "OnCollisionEnter2D", new Collision2D { gameObject = pair.Key.gameObject });
                }
            }
        }

        /// <summary>
        /// The space a body's collider went through in this step, so that a fast one does not pass
        /// through what it hits.
        /// </summary>
        static Bounds Sweep(Dictionary<Collider2D, Bounds> start, Collider2D collider)
        {
            Bounds before;
            var now = collider.bounds;
            if (!start.TryGetValue(collider, out before)) return now;
            var min = new Vector3(System.Math.Min(before.min.x, now.min.x), System.Math.Min(before.min.y, now.min.y), 0);
            var max = new Vector3(System.Math.Max(before.max.x, now.max.x), System.Math.Max(before.max.y, now.max.y), 0);
            return new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// Moves along one axis. Falling, the body lands on whatever it overlaps; otherwise only
        /// what it ran into during this move stops it.
        /// </summary>
        static void Move(Rigidbody2D body, List<Collider2D> own, List<Collider2D> others, int axis, float dt)
        {
            var distance = (axis == 0 ? body.velocity.x : body.velocity.y) * dt;
            if (distance == 0) return;
            var transform = body.transform;
            transform.position += axis == 0 ? new Vector3(distance, 0, 0) : new Vector3(0, distance, 0);
            foreach (var mine in own)
            {
                foreach (var other in others)
                {
                    var a = mine.bounds;
                    var b = other.bounds;
                    if (!Overlaps(a, b, 0)) continue;
                    var depth = Overlap(a, b, axis, 0);
                    var landing = axis == 1 && distance < 0;
                    if (!landing && depth > System.Math.Abs(distance) + skin) continue;
                    var push = distance > 0 ? -(depth + skin) : depth + skin;
                    transform.position += axis == 0 ? new Vector3(push, 0, 0) : new Vector3(0, push, 0);
                    body.velocity = axis == 0 ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
                }
            }
        }
    }
}
