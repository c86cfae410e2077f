/*
 * Stands in for the Unity engine, which is not rebuilt: 2D colliders and queries. Each collider is
 * a 1x1 box centred on its object's position, on its object's layer. There is no motion and no
 * gravity: velocity and gravityScale are values for the engine's part to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Behaviour
    {
        public bool IsTouchingLayers(int layerMask)
        {
            var p = transform.position;
            return enabled && Physics2D.On(layerMask).Any(c => c != this && Physics2D.Meets(c, p.x - 0.5f, p.y - 0.5f, p.x + 0.5f, p.y + 0.5f));
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return On(layerMask).FirstOrDefault(c =>
            {
                var p = c.transform.position;
                float dx = Math.Max(Math.Abs(point.x - p.x) - 0.5f, 0);
                float dy = Math.Max(Math.Abs(point.y - p.y) - 0.5f, 0);
                return dx * dx + dy * dy <= radius * radius;
            });
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            return On(layerMask).Where(c => Meets(c, Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y), Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y))).ToArray();
        }

        internal static IEnumerable<Collider2D> On(int layerMask)
        {
            return Engine.objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        internal static bool Meets(Collider2D c, float minX, float minY, float maxX, float maxY)
        {
            var p = c.transform.position;
            return p.x - 0.5f <= maxX && p.x + 0.5f >= minX && p.y - 0.5f <= maxY && p.y + 0.5f >= minY;
        }
    }
}
