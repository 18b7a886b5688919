// Stand-in for UnityEngine.Collider2D, BoxCollider2D and CircleCollider2D: plain shapes in world space (offset and
// size/radius through the Transform's position, z rotation and scale) for Physics2D's queries and trigger pass. A collider
// disabled, deactivated or destroyed leaves the triggers it touched (OnTriggerExit2D to both sides, as Unity's
// Physics2D.callbacksOnDisable does).
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public bool usedByEffector { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public Bounds bounds
        {
            get
            {
                var s = Shape();
                float ex = Math.Abs(s.axisX.x) * s.half.x + Math.Abs(s.axisY.x) * s.half.y;
                float ey = Math.Abs(s.axisX.y) * s.half.x + Math.Abs(s.axisY.y) * s.half.y;
                return new Bounds(new Vector3(s.center.x, s.center.y, transform.position.z), new Vector3(2f * ex, 2f * ey, 0f));
            }
        }

        public bool OverlapPoint(Vector2 point) => Physics2D.Contains(Shape(), point);
        /// <summary>
        /// Only pairs found by the trigger pass count here, so two non-trigger colliders never
        /// report touching. Unity's IsTouching also counts contacts between non-trigger colliders.
        /// </summary>
        public bool IsTouching(Collider2D collider) => Physics2D.Touching(this, collider);

        private void OnDisable() => Physics2D.Leave(this);

        // The world shape: a circle (radius >= 0) or an oriented box (half extents along axisX/axisY).
        internal struct WorldShape
        {
            public Vector2 center, axisX, axisY, half;
            public float radius;
            public bool isCircle;
        }

        internal virtual WorldShape Shape()
        {
            var t = transform;
            return new WorldShape { center = t.TransformPoint(offset), axisX = Vector2.right, axisY = Vector2.up, half = Vector2.zero };
        }

        protected static void Axes(Transform t, out Vector2 ax, out Vector2 ay)
        {
            float a = t.rotation.eulerAngles.z * Mathf.Deg2Rad;
            ax = new Vector2(Mathf.Cos(a), Mathf.Sin(a));
            ay = new Vector2(-ax.y, ax.x);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>
        /// edgeRadius is stored but does not enlarge the box used by the queries or the trigger
        /// pass. Unity rounds and grows the box by this radius.
        /// </summary>
        public float edgeRadius { get; set; }
        public bool autoTiling { get; set; }

        internal override WorldShape Shape()
        {
            var t = transform;
            Vector3 scale = t.lossyScale;
            Axes(t, out var ax, out var ay);
            return new WorldShape
            {
                center = t.TransformPoint(offset), axisX = ax, axisY = ay,
                half = new Vector2(Math.Abs(size.x * scale.x) / 2f, Math.Abs(size.y * scale.y) / 2f),
            };
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override WorldShape Shape()
        {
            var t = transform;
            Vector3 scale = t.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            return new WorldShape { center = t.TransformPoint(offset), axisX = Vector2.right, axisY = Vector2.up, half = new Vector2(r, r), radius = r, isCircle = true };
        }
    }

    public class PhysicsMaterial2D : Object
    {
        public float friction { get; set; } = 0.4f;
        public float bounciness { get; set; }
    }
}
