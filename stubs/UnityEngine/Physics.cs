// Stand-in for the Unity engine: plain 2D physics, not a physics engine. Bodies move by their
// velocity (gravity times gravityScale); circle colliders that start or stop overlapping, one of
// them a trigger, send OnTriggerEnter2D / OnTriggerExit2D to both objects; a body touching a solid
// collider has its velocity reflected about the contact normal.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        internal virtual float Radius { get { return 0; } }
        internal bool Live { get { return Alive && enabled && gameObject.InScene && gameObject.activeInHierarchy; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float Radius { get { return radius; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public PhysicsMaterial2D sharedMaterial { get; set; }

        /// <summary>
        /// The change is force times frame time with no mass, unlike Unity, where the default force
        /// mode divides the change by the body's mass.
        /// </summary>
        public void AddForce(Vector2 force) { velocity = velocity + force * Host.FrameTime; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static Collider2D[] colliders;
        static int collidersVersion = -1;

        static Collider2D[] Colliders()
        {
            if (collidersVersion != Host.version)
            {
                colliders = Host.SceneObjects().Where(g => g.activeInHierarchy)
                    .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.Live).ToArray();
                collidersVersion = Host.version;
            }
            return colliders;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => ((Vector2)c.transform.position - point).magnitude < c.Radius + radius).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // The direction is ignored here: the hit is the last live collider overlapping the
            // origin point, unlike Unity, which casts along the direction and returns the first
            // collider met.
            return new RaycastHit2D { collider = OverlapCircleAll(origin, 0).LastOrDefault() };
        }

        internal static void Step(float dt)
        {
            // What was destroyed before this step is gone by the time Unity's physics runs.
            HashSet<Object> gone = Host.DueDestroys();
            Collider2D[] all = Colliders().Where(c => !gone.Contains(c.gameObject)).ToArray();
            foreach (Rigidbody2D body in Host.SceneObjects().Where(g => g.activeInHierarchy)
                .Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToArray())
            {
                if (!body.Alive || gone.Contains(body.gameObject)) continue;
                body.velocity = body.velocity + gravity * (body.gravityScale * dt);
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                Collider2D[] own = body.gameObject.GetComponentsInChildren<Collider2D>().Where(c => c.Live).ToArray();
                foreach (Collider2D c in own)
                    foreach (Collider2D o in all)
                    {
                        if (Array.IndexOf(own, o) >= 0 || !c.Live || !o.Live) continue;
                        Vector2 d = (Vector2)c.transform.position - (Vector2)o.transform.position;
                        bool overlap = d.magnitude < c.Radius + o.Radius;
                        if (c.isTrigger || o.isTrigger)
                        {
                            (Collider2D, Collider2D) pair = c.GetHashCode() < o.GetHashCode() ? (c, o) : (o, c);
                            if (overlap && touching.Add(pair)) Tell("OnTriggerEnter2D", c, o);
                            else if (!overlap && touching.Remove(pair)) Tell("OnTriggerExit2D", c, o);
                        }
                        else if (overlap) Bounce(body, d, c.Radius + o.Radius);
                    }
            }
            touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live);
        }

        /// <summary>
        /// Solid contacts only reflect and push the body out in this stub, and no
        /// OnCollisionEnter2D message is sent, unlike Unity.
        /// </summary>
        static void Bounce(Rigidbody2D body, Vector2 d, float distance)
        {
            Vector2 n = d.magnitude > 1e-5f ? d.normalized : new Vector2(0, -1);
            float along = body.velocity.x * n.x + body.velocity.y * n.y;
            if (along < 0) body.velocity = body.velocity - n * (2 * along);
            body.transform.position = body.transform.position + (Vector3)(n * (distance - d.magnitude));
        }

        static void Tell(string message, Collider2D a, Collider2D b)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }

        internal static void Reset()
        {
            touching.Clear();
            collidersVersion = -1;
        }
    }
}
