// Stand-in for Unity's engine: plain 2D physics. Colliders are the boxes around their shapes at their
// objects' positions, rotation ignored; a falling body rests on a solid collider's top and slides with friction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None, FreezePositionX }

    public class Rigidbody2D : Component
    {
        private const float Gravity = -9.81f, Friction = 0.4f;
        private Vector2 force;

        public float mass = 1, gravityScale = 1, angularVelocity;
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        /// <summary>Changes the velocity by force / mass × deltaTime at the next step.</summary>
        public void AddForce(Vector2 force) => this.force += force;

        internal void Step(List<Collider2D> colliders)
        {
            float dt = Time.deltaTime;
            velocity += force * (dt / mass) + new Vector2(0, Gravity * gravityScale * dt);
            force = Vector2.zero;
            if (constraints == RigidbodyConstraints2D.FreezePositionX)
                velocity.x = 0;
            var move = velocity * dt;
            var body = GetComponent<Collider2D>();
            bool grounded = false;
            if (body != null && velocity.y <= 0)
            {
                var (min, max) = body.Box;
                foreach (var solid in colliders.Where(c => !c.isTrigger && c != body))
                {
                    var (low, high) = solid.Box;
                    if (min.x + move.x < high.x && max.x + move.x > low.x && min.y >= high.y - 0.001f && min.y + move.y <= high.y)
                    {
                        move.y = high.y - min.y;
                        velocity.y = 0;
                        grounded = true;
                    }
                }
            }
            if (grounded)
                velocity.x = Math.Sign(velocity.x) * Math.Max(0, Math.Abs(velocity.x) - Friction * -Gravity * gravityScale * dt);
            transform.position = new Vector3(transform.position.x + move.x, transform.position.y + move.y, transform.position.z);
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal abstract (Vector2 min, Vector2 max) Box { get; }

        /// <summary>Whether two boxes meet, edges included.</summary>
        internal static bool Meet((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override (Vector2 min, Vector2 max) Box =>
            ((Vector2)transform.position - size * 0.5f, (Vector2)transform.position + size * 0.5f);
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        internal override (Vector2 min, Vector2 max) Box =>
            (new Vector2(points.Min(p => p.x), points.Min(p => p.y)) + transform.position,
             new Vector2(points.Max(p => p.x), points.Max(p => p.y)) + transform.position);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D body, Collider2D trigger)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> Colliders => Engine.Live.OfType<Collider2D>().ToList();

        /// <summary>A collider whose box meets the box around the segment from origin along direction × distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var end = origin + direction * distance;
            var segment = (new Vector2(Math.Min(origin.x, end.x), Math.Min(origin.y, end.y)), new Vector2(Math.Max(origin.x, end.x), Math.Max(origin.y, end.y)));
            // Takes the first live collider, in creation order, whose box meets the segment's
            // bounding box. Unity instead gives the nearest hit along the ray.
            return new RaycastHit2D { collider = Colliders.FirstOrDefault(c => Collider2D.Meet(segment, c.Box)) };
        }

        /// <summary>Moves the bodies, then sends OnTriggerEnter2D to a trigger's behaviours when a body's collider starts to overlap it.</summary>
        internal static void Step()
        {
            var colliders = Colliders;
            foreach (var body in Engine.Live.OfType<Rigidbody2D>().ToList())
                body.Step(colliders);
            var bodies = colliders.Where(c => c.GetComponent<Rigidbody2D>() != null).ToList();
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var body in bodies)
                {
                    // Only OnTriggerEnter2D is sent, and only to the trigger's own behaviours.
                    // Unity also sends it to the entering body's behaviours and has stay and exit
                    // messages.
                    if (!Collider2D.Meet(trigger.Box, body.Box))
                        touching.Remove((body, trigger));
                    else if (touching.Add((body, trigger)))
                        foreach (var behaviour in trigger.gameObject.components.OfType<MonoBehaviour>().ToList())
                            Engine.Send(behaviour, "OnTriggerEnter2D", body);
                }
        }
    }
}
