/*
 * Stand-in for Unity's 2D physics, plainly: circle and box colliders (rotation not applied),
 * Rigidbody2D with MovePosition and constraints, and each frame's contacts. Overlapping pairs where
 * a side has a simulated body get OnTriggerEnter2D on entering when either is a trigger, else
 * OnCollisionEnter2D on entering and OnCollisionStay2D every later frame while they touch; solid
 * pairs are pushed apart so that they don't pass through each other.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;

        public void MovePosition(Vector2 target)
        {
            if (!simulated)
                return;
            // The position changes at once, while Unity moves the body during the next physics
            // step.
            Vector3 p = transform.position;
            transform.position = new Vector3((constraints & RigidbodyConstraints2D.FreezePositionX) != 0 ? p.x : target.x,
                                             (constraints & RigidbodyConstraints2D.FreezePositionY) != 0 ? p.y : target.y, p.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Looks only on the collider's own object, while Unity's attached body may also sit on a
        /// parent.
        /// </summary>
        internal Rigidbody2D body { get { return gameObject.GetComponent<Rigidbody2D>(); } }
        internal bool Simulated { get { return body != null && body.simulated; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        // Pairs still touching at this distance stay in contact.
        const float contactOffset = 0.01f;
        internal static readonly HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();

        internal static void Step()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject obj in EngineHost.objects)
            {
                // Only the first collider of each object takes part, while Unity checks every
                // collider on an object.
                Collider2D c = obj.GetComponent<Collider2D>();
                if (c != null && c.enabled && obj.activeInHierarchy)
                    colliders.Add(c);
            }
            HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 normal;
                    float depth;
                    if ((!a.Simulated && !b.Simulated) || !Overlap(a, b, out normal, out depth) || depth < -contactOffset)
                        continue;
                    Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
                    touching.Add(pair);
                    bool entering = !contacts.Contains(pair);
                    // No OnTriggerStay2D, OnTriggerExit2D or OnCollisionExit2D is ever sent here,
                    // unlike Unity, which sends all three.
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (entering)
                            Deliver(a, b, "OnTriggerEnter2D", false);
                        continue;
                    }
                    if (depth > 0)
                        Separate(a, b, normal, depth);
                    Deliver(a, b, entering ? "OnCollisionEnter2D" : "OnCollisionStay2D", true);
                }
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        // Sent to every behaviour of both sides, disabled ones too, as Unity does.
        static void Deliver(Collider2D a, Collider2D b, string message, bool collision)
        {
            foreach (Collider2D[] side in new[] { new[] { a, b }, new[] { b, a } })
            {
                if (side[0].destroyed || !side[0].gameObject.activeInHierarchy)
                    continue;
                object arg = collision ? (object)new Collision2D { collider = side[1] } : side[1];
                side[0].gameObject.SendMessage(message, arg);
            }
        }

        static void Separate(Collider2D a, Collider2D b, Vector2 normal, float depth)
        {
            bool moveA = Movable(a), moveB = Movable(b);
            float share = moveA && moveB ? depth / 2 : depth;
            if (moveA)
                a.transform.position = a.transform.position - (Vector3)(normal * share);
            if (moveB)
                b.transform.position = b.transform.position + (Vector3)(normal * share);
        }

        static bool Movable(Collider2D c)
        {
            return c.Simulated && (c.body.constraints & (RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY)) == 0;
        }

        // The normal points from a to b; depth is how far they overlap (negative: the gap).
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            Vector2 pa = a.transform.position, pb = b.transform.position, d = pb - pa;
            CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
            if (ca != null && cb != null)
            {
                float distance = d.magnitude;
                normal = distance > 0 ? d * (1 / distance) : new Vector2(0, 1);
                depth = ca.radius + cb.radius - distance;
                return true;
            }
            if (ca != null)
            {
                bool found = Overlap(b, a, out normal, out depth);
                normal = normal * -1;
                return found;
            }
            // Sizes and radii are used as given, not scaled by the transform as Unity does.
            Vector2 half = ((BoxCollider2D)a).size * 0.5f;
            if (cb != null)
            {
                Vector2 closest = new Vector2(Mathf.Clamp(pb.x, pa.x - half.x, pa.x + half.x), Mathf.Clamp(pb.y, pa.y - half.y, pa.y + half.y));
                Vector2 out_ = pb - closest;
                float distance = out_.magnitude;
                if (distance > 0)
                {
                    normal = out_ * (1 / distance);
                    depth = cb.radius - distance;
                    return true;
                }
                half = half + new Vector2(cb.radius, cb.radius);
            }
            else
                half = half + ((BoxCollider2D)b).size * 0.5f;
            float px = half.x - Mathf.Abs(d.x), py = half.y - Mathf.Abs(d.y);
            normal = px < py ? new Vector2(d.x < 0 ? -1 : 1, 0) : new Vector2(0, d.y < 0 ? -1 : 1);
            depth = Math.Min(px, py);
            return true;
        }
    }
}
