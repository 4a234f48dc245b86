// Stand-in for the Unity engine, not the engine: bodies, boxes, renderers and the one physics query.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Bodies here only move by this velocity, with no gravity or forces, unlike Unity's
        /// Rigidbody2D, which falls under gravity by default.
        /// </summary>
        public Vector2 velocity;
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public Material material = new Material { color = Color.white };
    }

    public struct Material
    {
        public Color color;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        public static BoxCollider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) =>
            Engine.Colliders().FirstOrDefault(box => (layerMask.value >> box.gameObject.layer & 1) != 0 && Distance(box, point) <= radius);

        static float Distance(BoxCollider2D box, Vector2 point)
        {
            var center = box.transform.position;
            float dx = Math.Max(Math.Abs(point.x - center.x) - box.size.x / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - center.y) - box.size.y / 2, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }

        internal static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
        }
    }
}
