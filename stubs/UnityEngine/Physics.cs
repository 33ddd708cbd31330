// Stand-in for Unity's 2D physics, with no simulation: a Rigidbody2D holds velocity, isKinematic and
// mass, and AddForce changes the velocity as one 0.02 s physics step would; nothing moves a body by
// itself. Contacts come from the host (Engine.Contact). Raycast finds the first active box that holds
// the point. Camera maps screen and viewport points for an orthographic view.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            if (!isKinematic) velocity += force * (0.02f / mass);
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>The point of this box nearest to p (p itself when the box holds it).</summary>
        internal Vector2 ClosestPoint(Vector2 p)
        {
            Vector2 c = transform.TransformPoint(offset);
            float hx = size.x * transform.localScale.x / 2, hy = size.y * transform.localScale.y / 2;
            return new Vector2(System.Math.Clamp(p.x, c.x - hx, c.x + hx), System.Math.Clamp(p.y, c.y - hy, c.y + hy));
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other, Vector2 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Engine.SceneObjects().SelectMany(g => g.components.OfType<BoxCollider2D>())
                .FirstOrDefault(b => b.enabled && b.ClosestPoint(origin) == origin)
        };
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float pixelWidth = 1920;
        public float pixelHeight = 1080;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        float halfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / pixelWidth - 0.5f) * 2 * halfWidth, c.y + (p.y / pixelHeight - 0.5f) * 2 * orthographicSize, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
    }
}
