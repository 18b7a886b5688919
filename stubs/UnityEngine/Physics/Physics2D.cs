// Stand-in for UnityEngine.Physics2D: overlap queries by plain circle/box geometry over the enabled colliders of active
// objects in world space, and each frame (on Engine.FrameTick) the walking bodies' step (Rigidbody2D) and a trigger pass
// that sends OnTriggerEnter2D /
// OnTriggerStay2D / OnTriggerExit2D to the components of both objects of a pair in which at least one collider is a
// trigger. No bodies are simulated, so a pair needs no Rigidbody2D here.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
        public static bool queriesHitTriggers { get; set; } = true;

        // ---- queries ----
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            foreach (var c in Candidates(layerMask, minDepth, maxDepth))
                if (Contains(c.Shape(), point)) return c;
            return null;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            var hits = new List<Collider2D>();
            foreach (var c in Candidates(layerMask, minDepth, maxDepth))
                if (Contains(c.Shape(), point)) hits.Add(c);
            return hits.ToArray();
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            var all = Overlap(Circle(point, radius), layerMask, minDepth, maxDepth, true);
            return all.Count > 0 ? all[0] : null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
            => Overlap(Circle(point, radius), layerMask, minDepth, maxDepth, false).ToArray();

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
        {
            var all = Overlap(Box(point, size, angle), layerMask, minDepth, maxDepth, true);
            return all.Count > 0 ? all[0] : null;
        }

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers, float minDepth = float.NegativeInfinity, float maxDepth = float.PositiveInfinity)
            => Overlap(Box(point, size, angle), layerMask, minDepth, maxDepth, false).ToArray();

        private static Collider2D.WorldShape Circle(Vector2 point, float radius)
            => new Collider2D.WorldShape { center = point, axisX = Vector2.right, axisY = Vector2.up, half = new Vector2(radius, radius), radius = radius, isCircle = true };

        private static Collider2D.WorldShape Box(Vector2 point, Vector2 size, float angle)
        {
            float a = angle * Mathf.Deg2Rad;
            var ax = new Vector2(Mathf.Cos(a), Mathf.Sin(a));
            return new Collider2D.WorldShape { center = point, axisX = ax, axisY = new Vector2(-ax.y, ax.x), half = new Vector2(Math.Abs(size.x) / 2f, Math.Abs(size.y) / 2f) };
        }

        private static List<Collider2D> Overlap(Collider2D.WorldShape query, int layerMask, float minDepth, float maxDepth, bool first)
        {
            var hits = new List<Collider2D>();
            foreach (var c in Candidates(layerMask, minDepth, maxDepth))
                if (Overlaps(query, c.Shape()))
                {
                    hits.Add(c);
                    if (first) break;
                }
            return hits;
        }

        private static IEnumerable<Collider2D> Candidates(int layerMask, float minDepth, float maxDepth)
        {
            foreach (var o in Engine.FindAll(typeof(Collider2D), false))
            {
                var c = (Collider2D)o;
                if (!c.enabledValue || (!queriesHitTriggers && c.isTrigger)) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float z = c.transform.position.z;
                if (z < minDepth || z > maxDepth) continue;
                yield return c;
            }
        }

        // ---- geometry ----
        internal static bool Contains(Collider2D.WorldShape s, Vector2 p)
        {
            Vector2 d = p - s.center;
            if (s.isCircle) return d.sqrMagnitude <= s.radius * s.radius;
            return Math.Abs(Vector2.Dot(d, s.axisX)) <= s.half.x && Math.Abs(Vector2.Dot(d, s.axisY)) <= s.half.y;
        }

        internal static bool Overlaps(Collider2D.WorldShape a, Collider2D.WorldShape b)
        {
            if (a.isCircle && b.isCircle)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.isCircle) return CircleBox(a, b);
            if (b.isCircle) return CircleBox(b, a);
            // Separating axes: the two edges' directions of each box.
            foreach (var axis in new[] { a.axisX, a.axisY, b.axisX, b.axisY })
            {
                float dist = Math.Abs(Vector2.Dot(b.center - a.center, axis));
                if (dist > Reach(a, axis) + Reach(b, axis)) return false;
            }
            return true;
        }

        private static float Reach(Collider2D.WorldShape box, Vector2 axis)
            => box.half.x * Math.Abs(Vector2.Dot(box.axisX, axis)) + box.half.y * Math.Abs(Vector2.Dot(box.axisY, axis));

        private static bool CircleBox(Collider2D.WorldShape circle, Collider2D.WorldShape box)
        {
            Vector2 d = circle.center - box.center;
            float lx = Vector2.Dot(d, box.axisX), ly = Vector2.Dot(d, box.axisY);
            float cx = Mathf.Clamp(lx, -box.half.x, box.half.x), cy = Mathf.Clamp(ly, -box.half.y, box.half.y);
            float dx = lx - cx, dy = ly - cy;
            return dx * dx + dy * dy <= circle.radius * circle.radius;
        }

        // ---- trigger pass ----
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        [ModuleInitializer]
        internal static void Hook() => Engine.FrameTick += TriggerPass;

        private static void TriggerPass()
        {
            MoveBodies();
            var live = new List<Collider2D>();
            foreach (var o in Engine.FindAll(typeof(Collider2D), false))
                if (((Collider2D)o).enabledValue) live.Add((Collider2D)o);

            var now = new HashSet<(Collider2D, Collider2D)>();
            if (live.Count > 1)
            {
                var shapes = new Collider2D.WorldShape[live.Count];
                for (int i = 0; i < live.Count; i++) shapes[i] = live[i].Shape();
                for (int i = 0; i < live.Count; i++)
                    for (int j = i + 1; j < live.Count; j++)
                    {
                        var a = live[i]; var b = live[j];
                        // Layers play no part in pairing here. Unity also skips pairs whose layers
                        // are set to ignore each other in the layer collision matrix.
                        if (!a.isTrigger && !b.isTrigger) continue;
                        // Only colliders on the same GameObject are kept apart here. In Unity,
                        // colliders attached to the same Rigidbody2D do not interact even when
                        // they sit on different child objects.
                        if (a.gameObject == b.gameObject) continue;
                        if (!Overlaps(shapes[i], shapes[j])) continue;
                        now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                    }
            }

            var exits = new List<(Collider2D, Collider2D)>();
            foreach (var pair in touching) if (!now.Contains(pair)) exits.Add(pair);
            var stays = new List<(Collider2D, Collider2D)>();
            var enters = new List<(Collider2D, Collider2D)>();
            foreach (var pair in now) (touching.Contains(pair) ? stays : enters).Add(pair);
            touching.Clear();
            touching.UnionWith(now);

            foreach (var (a, b) in exits) { Send(a, b, "OnTriggerExit2D"); Send(b, a, "OnTriggerExit2D"); }
            foreach (var (a, b) in enters) { Send(a, b, "OnTriggerEnter2D"); Send(b, a, "OnTriggerEnter2D"); }
            foreach (var (a, b) in stays) { Send(a, b, "OnTriggerStay2D"); Send(b, a, "OnTriggerStay2D"); }
        }

        internal static bool Touching(Collider2D a, Collider2D b) => touching.Contains(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));

        /// <summary>A collider disabled, deactivated or destroyed: each trigger pair it was in exits now, on both sides,
        /// while their scripts are still there (Unity's Physics2D.callbacksOnDisable).</summary>
        internal static void Leave(Collider2D collider)
        {
            var left = new List<(Collider2D, Collider2D)>();
            foreach (var pair in touching) if (pair.Item1 == (object)collider || pair.Item2 == (object)collider) left.Add(pair);
            foreach (var pair in left) touching.Remove(pair);
            foreach (var (a, b) in left) { Send(a, b, "OnTriggerExit2D"); Send(b, a, "OnTriggerExit2D"); }
        }

        // A dynamic body at rest on its ground (no vertical velocity) moves by its horizontal velocity over the frame.
        private static void MoveBodies()
        {
            foreach (var o in Engine.FindAll(typeof(Rigidbody2D), false))
            {
                var body = (Rigidbody2D)o;
                if (!body.simulated || body.bodyType != RigidbodyType2D.Dynamic || body.velocity.y != 0f || body.velocity.x == 0f) continue;
                // Bodies move once per frame by Time.deltaTime and only along x. Unity steps
                // bodies by Time.fixedDeltaTime, with gravity and collisions, none of which happen
                // here.
                body.position += new Vector2(body.velocity.x * Time.deltaTime, 0f);
            }
        }

        // Unity sends trigger messages to every script on the object, disabled ones included.
        private static void Send(Collider2D receiver, Collider2D other, string message)
        {
            if (receiver.destroyed || receiver.gameObject == null) return;
            foreach (var c in receiver.gameObject.components.ToArray())
                if (!c.destroyed && !Lifecycle.IsStub(c.GetType())
                    && (Lifecycle.FindMethod(c.GetType(), message, 1) != null || Lifecycle.FindMethod(c.GetType(), message, 0) != null))
                    Lifecycle.Send(c, message, other);
        }
    }
}
