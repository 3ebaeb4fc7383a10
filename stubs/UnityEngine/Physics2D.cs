// Stand-in for Unity's 2D physics, only as far as the arrows need it: rigidbodies moved by their
// velocity and gravity each fixed step (in small sub-steps, so a fast arrow does not pass through
// a thin part), box and circle colliders (rotation ignored), and OnTriggerEnter2D sent to both
// objects on their first overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each fixed step, moves rigidbodies that are neither kinematic nor frozen by their velocity
    /// and gravity, then sends trigger messages for colliders that overlap. This enum keeps only
    /// three of Unity's constraint values, with Unity's numbers.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        /// <summary>
        /// There is no mass in this stub, so the force changes velocity as it would on a Unity body
        /// of mass 1.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center => transform.TransformPoint(offset);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate(float dt)
        {
            var all = Engine.bodies.Where(c => !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy).ToList();
            var colliders = all.OfType<Collider2D>().Where(c => c.enabled).ToList();
            foreach (var body in all.OfType<Rigidbody2D>().ToList())
            {
                if (body.destroyed || body.isKinematic || (body.constraints & RigidbodyConstraints2D.FreezePosition) == RigidbodyConstraints2D.FreezePosition) continue;
                body.velocity += gravity * body.gravityScale * dt;
                var step = body.velocity * dt;
                int n = Math.Max(1, (int)Math.Ceiling(step.magnitude / 0.05f));
                var own = body.gameObject.components.OfType<Collider2D>().Where(c => c.enabled).ToList();
                for (int i = 0; i < n && !body.destroyed && body.gameObject.activeInHierarchy; i++)
                {
                    body.transform.position += (Vector3)(step / n);
                    foreach (var mine in own) Touch(mine, colliders);
                }
            }
            touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed || !Overlap(p.Item1, p.Item2));
        }

        private static void Touch(Collider2D mine, List<Collider2D> colliders)
        {
            foreach (var other in colliders)
            {
                if (other == mine || other.destroyed || mine.destroyed || !other.gameObject.activeInHierarchy || !mine.gameObject.activeInHierarchy) continue;
                if (Body(other) == Body(mine) || !Overlap(mine, other) || !touching.Add((mine, other))) continue;
                touching.Add((other, mine));
                // isTrigger is never read, so every first overlap sends OnTriggerEnter2D and no
                // bodies bounce apart. In Unity, two non-trigger colliders collide and get
                // OnCollisionEnter2D instead.
                foreach (var mb in mine.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, "OnTriggerEnter2D", other);
                foreach (var mb in other.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, "OnTriggerEnter2D", mine);
            }
        }

        /// <summary>The rigidbody a collider moves with: its own or its nearest parent's.</summary>
        private static Rigidbody2D Body(Collider2D c)
        {
            for (var t = c.transform; t != null; t = t.parent)
            {
                var body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null) return body;
            }
            return null;
        }

        private static Vector2 Half(BoxCollider2D b)
        {
            var s = b.transform.lossyScale;
            return new Vector2(Math.Abs(b.size.x * s.x) / 2, Math.Abs(b.size.y * s.y) / 2);
        }

        private static float Radius(CircleCollider2D c)
        {
            var s = c.transform.lossyScale;
            return c.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb) return (ca.Center - cb.Center).magnitude <= Radius(ca) + Radius(cb);
            if (a is BoxCollider2D ba && b is BoxCollider2D bb)
            {
                Vector2 d = ba.Center - bb.Center, ha = Half(ba), hb = Half(bb);
                return Math.Abs(d.x) <= ha.x + hb.x && Math.Abs(d.y) <= ha.y + hb.y;
            }
            var box = (a as BoxCollider2D) ?? (BoxCollider2D)b;
            var circle = (a as CircleCollider2D) ?? (CircleCollider2D)b;
            if (box == null || circle == null) return false;
            Vector2 h = Half(box), c = circle.Center, bc = box.Center;
            var nearest = new Vector2(Mathf.Clamp(c.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(c.y, bc.y - h.y, bc.y + h.y));
            return (c - nearest).magnitude <= Radius(circle);
        }
    }
}
