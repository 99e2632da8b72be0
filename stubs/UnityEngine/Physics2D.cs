// Stand-in for the game engine's 2D physics (UnityEngine): bodies move by their velocity under
// gravity, slowed by their drag, boxes that newly overlap get trigger or collision enter messages, and rays find
// boxes. There is no collision response: bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        public float gravityScale = 1f;
        public float mass = 1f;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;
        public Vector2 centerOfMass;

        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic) velocity = (velocity + Physics2D.gravity * gravityScale * dt) / (1 + dt * drag);
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            // angularVelocity and FreezeRotation play no part, so the body never turns. Unity
            // rotates a body by its angular velocity.
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal abstract void Bounds(out Vector2 min, out Vector2 max);
    }

    // A box scaled by its transform; rotation is ignored.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Bounds(out Vector2 min, out Vector2 max)
        {
            var scale = transform.lossyScale;
            var center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            var half = new Vector2(MathF.Abs(size.x * scale.x), MathF.Abs(size.y * scale.y)) / 2;
            min = center - half;
            max = center + half;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public Rigidbody2D rigidbody { get; }
        public GameObject gameObject => (rigidbody != null ? (Component)rigidbody : collider).gameObject;
        public Transform transform => gameObject.transform;

        internal Collision2D(Collider2D other)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Step(float dt)
        {
            foreach (var body in Engine.components.OfType<Rigidbody2D>().ToArray())
            {
                if (body.IsLive) body.Step(dt);
            }
            var colliders = Engine.components.OfType<Collider2D>().Where(c => c.IsLive)
                .Select(c => { c.Bounds(out var min, out var max); return (collider: c, body: c.attachedRigidbody, min, max); }).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                var a = colliders[i];
                if (a.body is null) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    var b = colliders[j];
                    // Body types are not compared. A kinematic body overlapping another kinematic
                    // body, or a collider with no body, gets collision messages here. By default,
                    // Unity reports such contacts only when one collider is a trigger.
                    if (j == i || (!(b.body is null) && j < i) || ReferenceEquals(a.body, b.body)) continue;
                    if (a.min.x >= b.max.x || b.min.x >= a.max.x || a.min.y >= b.max.y || b.min.y >= a.max.y) continue;
                    var key = (Math.Min(a.collider.id, b.collider.id), Math.Max(a.collider.id, b.collider.id));
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add((a.collider, b.collider));
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.IsLive || !b.IsLive) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a, "OnTriggerEnter2D", b);
                    Tell(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Tell(a, "OnCollisionEnter2D", new Collision2D(b));
                    Tell(b, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
        }

        static void Tell(Collider2D target, string message, object argument)
        {
            foreach (var c in target.gameObject.components.ToArray())
            {
                if (target.IsLive) Engine.Send(c, message, argument);
            }
        }

        // Every collider the ray meets, nearest first; colliders that contain the origin are left out.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            var d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Engine.components.OfType<Collider2D>().Where(c => c.IsLive).ToArray())
            {
                c.Bounds(out var min, out var max);
                // Unity's default, with queriesStartInColliders on, reports a collider that
                // contains the origin at distance zero. This stub skips it.
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) continue;
                float near = 0, far = float.PositiveInfinity;
                bool Slab(float o, float dir, float lo, float hi)
                {
                    if (MathF.Abs(dir) < 1e-6f) return o >= lo && o <= hi;
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                    return near <= far;
                }
                if (Slab(origin.x, d.x, min.x, max.x) && Slab(origin.y, d.y, min.y, max.y))
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = near });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }
}
