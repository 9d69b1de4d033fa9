// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D, Physics2D): unrotated boxes,
// gravity, moves that stop flush against solid boxes, and the collision and trigger messages that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal abstract Box Bounds();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // Centred on the position, size times the absolute scale.
        internal override Box Bounds()
        {
            Vector2 center = transform.position;
            Vector3 scale = transform.localScale;
            float halfWidth = size.x * Math.Abs(scale.x) / 2f;
            float halfHeight = size.y * Math.Abs(scale.y) / 2f;
            return new Box(center.x - halfWidth, center.y - halfHeight, center.x + halfWidth, center.y + halfHeight);
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) => gameObject = other;

        public GameObject gameObject { get; }
    }

    internal readonly record struct Box(float minX, float minY, float maxX, float maxY)
    {
        internal const float Epsilon = 1e-4f;

        // Boxes within the margin of each other: a negative margin asks for an overlap, a positive one lets touching count.
        internal bool Meets(Box other, float margin) =>
            minX < other.maxX + margin && other.minX < maxX + margin
            && minY < other.maxY + margin && other.minY < maxY + margin;

        // The box together with all it passes through on a move by (dx, dy).
        internal Box Swept(float dx, float dy) =>
            new Box(minX + Math.Min(dx, 0f), minY + Math.Min(dy, 0f), maxX + Math.Max(dx, 0f), maxY + Math.Max(dy, 0f));
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        // The first active collider on a layer in the mask whose box comes within the radius of the point.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D collider in Host.Live<Collider2D>())
            {
                Box box = collider.Bounds();
                float dx = Math.Max(Math.Max(box.minX - point.x, point.x - box.maxX), 0f);
                float dy = Math.Max(Math.Max(box.minY - point.y, point.y - box.maxY), 0f);
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius)
                {
                    return collider;
                }
            }
            return null;
        }

        internal static void ClearContacts() => contacts.Clear();

        // Gravity and the moves of every body, then the messages of each pair that overlaps or touches.
        internal static void Step(float deltaTime)
        {
            List<Collider2D> colliders = Host.Live<Collider2D>();
            foreach (Rigidbody2D body in Host.Live<Rigidbody2D>())
            {
                Collider2D own = body.GetComponent<Collider2D>();
                body.velocity.y += -9.81f * body.gravityScale * deltaTime;
                if (Move(body.transform, own, colliders, body.velocity.x * deltaTime, 0f))
                {
                    body.velocity.x = 0f;
                }
                if (Move(body.transform, own, colliders, 0f, body.velocity.y * deltaTime))
                {
                    body.velocity.y = 0f;
                }
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    bool moving = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                    bool apart = a.gameObject == b.gameObject || !a.gameObject.live || !b.gameObject.live
                        || !a.Bounds().Meets(b.Bounds(), Box.Epsilon);
                    if (!moving || apart)
                    {
                        continue;
                    }
                    touching.Add((a, b));
                    bool entered = !contacts.Contains((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (entered)
                        {
                            Host.Send(a.gameObject, "OnTriggerEnter2D", b);
                            Host.Send(b.gameObject, "OnTriggerEnter2D", a);
                        }
                        Host.Send(a.gameObject, "OnTriggerStay2D", b);
                        Host.Send(b.gameObject, "OnTriggerStay2D", a);
                    }
                    else if (entered)
                    {
                        Host.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                        Host.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
            contacts = touching;
        }

        // Moves by (dx, dy) along one axis; a solid box that the body did not already overlap stops it flush. Tells
        // whether it was stopped.
        private static bool Move(Transform body, Collider2D own, List<Collider2D> colliders, float dx, float dy)
        {
            Vector3 position = body.position;
            position.x += dx;
            position.y += dy;
            bool stopped = false;
            if (own != null && !own.isTrigger)
            {
                Box from = own.Bounds();
                Box swept = from.Swept(dx, dy);
                foreach (Collider2D other in colliders)
                {
                    Box box = other.Bounds();
                    bool reached = !from.Meets(box, -Box.Epsilon) && swept.Meets(box, -Box.Epsilon);
                    if (other.gameObject == body.gameObject || other.isTrigger || !reached)
                    {
                        continue;
                    }
                    stopped = true;
                    float halfWidth = (from.maxX - from.minX) / 2f, halfHeight = (from.maxY - from.minY) / 2f;
                    position.x = dx > 0f ? Math.Min(position.x, box.minX - halfWidth)
                        : dx < 0f ? Math.Max(position.x, box.maxX + halfWidth) : position.x;
                    position.y = dy > 0f ? Math.Min(position.y, box.minY - halfHeight)
                        : dy < 0f ? Math.Max(position.y, box.maxY + halfHeight) : position.y;
                }
            }
            body.position = position;
            return stopped;
        }
    }
}
