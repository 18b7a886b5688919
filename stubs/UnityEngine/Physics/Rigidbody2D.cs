// Stand-in for UnityEngine.Rigidbody2D: no full simulation runs (nothing falls, nothing collides); the body keeps its
// velocity, mass, gravity scale and flags, and AddForce changes the kept velocity by force / mass (over one fixed step
// for Force). A dynamic body at rest on its ground (no vertical velocity) slides by its horizontal velocity each frame
// (Physics2D's pass), as a character walks; a thrown one stays where it is.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public float drag { get; set; }
        public bool simulated { get; set; } = true;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyType2D bodyType { get; set; }
        public bool freezeRotation { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic || mass <= 0f) return;
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
        public void MovePosition(Vector2 position) => this.position = position;
    }
}
