// Stand-in for the Unity engine: 2-D physics bodies and colliders (motion only, no collision detection).
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>One fixed step, called by the host after FixedUpdate: Dynamic bodies fall and move, Kinematic ones move.</summary>
        internal static void step(float dt)
        {
            foreach (Rigidbody2D body in Host.findAll<Rigidbody2D>())
            {
                if (body.bodyType == RigidbodyType2D.Static) continue;
                if (body.bodyType == RigidbodyType2D.Dynamic)
                    body.velocity += gravity * body.gravityScale * dt;
                Vector3 p = body.transform.position;
                Vector2 d = body.velocity * dt;
                body.transform.position = new Vector3(p.x + d.x, p.y + d.y, p.z);
            }
        }

        /// <summary>The enabled colliders on active scene objects whose shape holds the world point, in hierarchy order.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D collider in Host.findAll<Collider2D>())
            {
                if (!collider.enabled || !N.Matrix4x4.Invert(collider.transform.world, out var toLocal)) continue;
                var local = N.Vector3.Transform(new N.Vector3(point.x, point.y, collider.transform.position.z), toLocal);
                if (collider.holds(new Vector2(local.X, local.Y))) found.Add(collider);
            }
            return found.ToArray();
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        [SerializeField] private RigidbodyType2D _bodyType = RigidbodyType2D.Dynamic;

        /// <summary>Setting Static stops the body.</summary>
        public RigidbodyType2D bodyType
        {
            internal get { return _bodyType; }
            set
            {
                _bodyType = value;
                if (value == RigidbodyType2D.Static)
                {
                    velocity = Vector2.zero;
                    angularVelocity = 0f;
                }
            }
        }

        public bool isKinematic
        {
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity += force;
            else
                velocity += force * Time.fixedDeltaTime;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>Whether the shape holds a point given in the object's own space.</summary>
        internal abstract bool holds(Vector2 local);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override bool holds(Vector2 local) => Math.Abs(local.x) <= size.x / 2 && Math.Abs(local.y) <= size.y / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool holds(Vector2 local) => local.magnitude <= radius;
    }

    /// <summary>A contact as the host reports it: the other object's collider.</summary>
    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }
    }
}
