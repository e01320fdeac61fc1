// Stand-in for the Unity engine's 2D physics components and the renderer's box (Rigidbody2D,
// Collider2D, BoxCollider2D, Collision2D, Renderer). The step itself is Engine.Step.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;
        internal Vector2 force;
        internal float torque;
        internal bool asleep, grounded;

        // Added to the velocity at the next step, as for a body of mass 1.
        public void AddForce(Vector2 f) { force.x += f.x; force.y += f.y; }
        public void AddTorque(float t) { torque += t; }

        public void Sleep()
        {
            asleep = true;
            velocity = new Vector2();
            angularVelocity = 0;
        }

        public void WakeUp() { asleep = false; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, new Vector3());
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public class Collision2D
    {
    }

    public class Renderer : Component
    {
        // Host side: the size of the drawn box, centred on the object.
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds => new Bounds(transform.position, size);
    }
}
