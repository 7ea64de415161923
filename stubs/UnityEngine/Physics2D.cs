// Plain stand-in for the Unity engine (no Unity engine runs on these machines): 2D trigger
// physics. Each step moves the rigidbodies, then two active, enabled colliders that start to
// overlap, one of them on an object with a Rigidbody2D, get OnTriggerEnter2D on both sides, and
// OnTriggerExit2D when they part. A pair is sent only while both are still on; turning an object
// or a collider off ends its contacts, so back on where it touches it enters anew.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        /// <summary>World-space bounds: centre and half size.</summary>
        internal abstract void Extent(out Vector2 center, out Vector2 half);

        internal virtual bool IsCircle(out float radius)
        {
            radius = 0;
            return false;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void Extent(out Vector2 center, out Vector2 half)
        {
            IsCircle(out float r);
            center = transform.position;
            half = new Vector2(r, r);
        }

        internal override bool IsCircle(out float r)
        {
            Vector3 s = transform.lossyScale;
            r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void Extent(out Vector2 center, out Vector2 half)
        {
            Vector3 s = transform.lossyScale;
            center = transform.position;
            half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
        }
    }

    /// <summary>Taken as a box of the given size.</summary>
    public class PolygonCollider2D : BoxCollider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;

        /// <summary>A force applied for one physics step to a body of mass 1.</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static Dictionary<long, (Collider2D a, Collider2D b)> _contacts = new Dictionary<long, (Collider2D, Collider2D)>();

        internal static void Reset() { _contacts.Clear(); }

        internal static void Step(float dt)
        {
            var colliders = new List<(Collider2D c, Vector2 center, Vector2 half, bool body)>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb != null)
                {
                    if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
                    go.transform.position += (Vector3)(rb.velocity * dt);
                }
                foreach (Component comp in go.components)
                {
                    if (comp is Collider2D col && col.enabled && !col.destroyed)
                    {
                        col.Extent(out Vector2 center, out Vector2 half);
                        colliders.Add((col, center, half, rb != null));
                    }
                }
            }
            colliders.Sort((p, q) => (p.center.x - p.half.x).CompareTo(q.center.x - q.half.x));
            var now = new Dictionary<long, (Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                var p = colliders[i];
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var q = colliders[j];
                    if (q.center.x - q.half.x > p.center.x + p.half.x) break;
                    if (p.c.gameObject == q.c.gameObject || !(p.body || q.body)) continue;
                    if (Overlap(p.c, p.center, p.half, q.c, q.center, q.half))
                    {
                        int x = Math.Min(p.c.id, q.c.id), y = Math.Max(p.c.id, q.c.id);
                        now[((long)x << 32) | (uint)y] = (p.c, q.c);
                    }
                }
            }
            var entered = now.Where(kv => !_contacts.ContainsKey(kv.Key)).Select(kv => kv.Value).ToList();
            var exited = _contacts.Where(kv => !now.ContainsKey(kv.Key)).Select(kv => kv.Value)
                .Where(pair => Live(pair.a) && Live(pair.b)).ToList();
            _contacts = now;
            foreach (var (a, b) in entered) Deliver(a, b, true);
            foreach (var (a, b) in exited) Deliver(a, b, false);
        }

        static void Deliver(Collider2D a, Collider2D b, bool enter)
        {
            if (!Live(a) || !Live(b)) return;
            Engine.SendTrigger(a.gameObject, enter, b);
            Engine.SendTrigger(b.gameObject, enter, a);
        }

        /// <summary>Ends the contacts of a collider, or of the colliders on a game object.</summary>
        internal static void Forget(Object off)
        {
            foreach (var pair in _contacts.Where(kv => kv.Value.a == off || kv.Value.b == off
                || kv.Value.a.gameObject == off || kv.Value.b.gameObject == off).ToList())
            {
                _contacts.Remove(pair.Key);
            }
        }

        static bool Live(Collider2D c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

        static bool Overlap(Collider2D a, Vector2 ca, Vector2 ha, Collider2D b, Vector2 cb, Vector2 hb)
        {
            bool aCircle = a.IsCircle(out float ra), bCircle = b.IsCircle(out float rb);
            if (aCircle && bCircle) return (ca - cb).magnitude <= ra + rb;
            if (!aCircle && !bCircle) return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y;
            if (bCircle) return CircleBox(cb, rb, ca, ha);
            return CircleBox(ca, ra, cb, hb);
        }

        static bool CircleBox(Vector2 c, float r, Vector2 box, Vector2 half)
        {
            float dx = Math.Max(Math.Abs(c.x - box.x) - half.x, 0), dy = Math.Max(Math.Abs(c.y - box.y) - half.y, 0);
            return dx * dx + dy * dy <= r * r;
        }
    }
}
