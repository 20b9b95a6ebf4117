// Stand-in for Unity (not the engine): plain 2D physics with axis-aligned boxes (rotation and scale are ignored).
// Each frame's step: velocities get gravity x gravityScale and the forces added since the last step (force/mass x dt;
// not for kinematic bodies), bodies move; then every pair of touching boxes whose layers collide (matrix set with
// Physics2D.IgnoreLayerCollision; default all collide): solid pairs with a dynamic body lose their approaching velocity
// (a common velocity by mass) from the step their contact begins, within the contact offset before they overlap (as
// Unity's speculative contacts do, so a blow's knockback in the next step parts them), are pushed apart along the
// axis of least overlap (only dynamic bodies move, half each when both are), and both get OnCollisionEnter2D once
// per new contact; a pair with a trigger (and a rigidbody) gets OnTriggerEnter2D on both sides once per new overlap.
// Layers: fixed table in LayerMask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;

        internal bool Dynamic => !isKinematic;

        public void AddForce(Vector2 force) => this.force += force;
        public void SetRotation(float angle) => transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public override Bounds bounds => new Bounds(transform.position + (Vector3)offset, size);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        internal ContactPoint2D contact;

        public Collider2D collider { get; internal set; }

        /// <summary>
        /// GetContact ignores index and always gives the one contact point stored for the pair,
        /// unlike Unity, which returns the contact at that index of the collision's contact list.
        /// </summary>
        public ContactPoint2D GetContact(int index) => contact;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "Player", 8 }, { "Enemy", 9 }, { "ArrowPlayer", 10 }, { "ArrowEnemy", 11 },
            { "HealEnemy", 12 }, { "IgnoreCollision", 13 },
        };

        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int l) ? l : -1;
    }

    public static class Physics2D
    {
        const float ContactOffset = 0.01f;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static bool[,] ignored = new bool[32, 32];
        static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        internal static void Reset()
        {
            ignored = new bool[32, 32];
            contacts.Clear();
        }

        static List<Collider2D> Colliders(int layerMask) => Engine.Live().Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) != 0)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// When no layerMask is given, every layer is searched here, while Unity's default mask
        /// leaves out the Ignore Raycast layer; trigger colliders are hit as well.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                float t0 = 0f, t1 = distance;
                if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref t0, ref t1) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref t0, ref t1)) continue;
                if (best.collider == null || t0 < best.distance)
                    best = new RaycastHit2D { collider = c, distance = t0 };
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (MathF.Abs(d) < 1e-9f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            t0 = MathF.Max(t0, MathF.Min(a, b));
            t1 = MathF.Min(t1, MathF.Max(a, b));
            return t0 <= t1;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            return Colliders(layerMask).Where(c =>
            {
                Bounds b = c.bounds;
                float dx = point.x - Mathf.Clamp(point.x, b.min.x, b.max.x), dy = point.y - Mathf.Clamp(point.y, b.min.y, b.max.y);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D rb in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb.Dynamic) rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                rb.force = Vector2.zero;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }

            List<Collider2D> cols = Colliders(-1);
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (a.destroyed || b.destroyed || ra == rb || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !(ra != null && ra.Dynamic) && !(rb != null && rb.Dynamic)) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    float ox = MathF.Min(ba.max.x, bb.max.x) - MathF.Max(ba.min.x, bb.min.x);
                    float oy = MathF.Min(ba.max.y, bb.max.y) - MathF.Max(ba.min.y, bb.min.y);
                    float reach = trigger ? 0f : -ContactOffset;
                    if (ox <= reach || oy <= reach) continue;
                    var key = (a.id, b.id);
                    now.Add(key);
                    bool isNew = !contacts.Contains(key);
                    // Only the Enter messages are sent for a pair: when an overlap or contact
                    // ends, or goes on for later steps, nothing is sent, unlike Unity, which also
                    // sends the Stay and Exit messages for triggers and collisions.
                    if (trigger)
                    {
                        if (!isNew) continue;
                        Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                        continue;
                    }
                    Separate(ra, rb, ox < oy, MathF.Max(0, MathF.Min(ox, oy)), ox < oy ? bb.center.x - ba.center.x : bb.center.y - ba.center.y);
                    if (!isNew) continue;
                    Vector2 point = new Vector2((MathF.Max(ba.min.x, bb.min.x) + MathF.Min(ba.max.x, bb.max.x)) / 2,
                        (MathF.Max(ba.min.y, bb.min.y) + MathF.Min(ba.max.y, bb.max.y)) / 2);
                    Notify(a, b, point, ra);
                    Notify(b, a, point, rb);
                }
            contacts = now;
        }

        static void Notify(Collider2D self, Collider2D other, Vector2 point, Rigidbody2D body)
        {
            var collision = new Collision2D { collider = other, contact = new ContactPoint2D { point = point } };
            Engine.SendToObject(self.gameObject, "OnCollisionEnter2D", collision);
            if (body != null && body.gameObject != self.gameObject) Engine.SendToObject(body.gameObject, "OnCollisionEnter2D", collision);
        }

        // Pushes the bodies apart by depth along x or y; "towards" is the direction from a to b along that axis.
        static void Separate(Rigidbody2D ra, Rigidbody2D rb, bool alongX, float depth, float towards)
        {
            float s = towards >= 0 ? 1f : -1f;
            bool da = ra != null && ra.Dynamic, db = rb != null && rb.Dynamic;
            float shareA = da ? (db ? 0.5f : 1f) : 0f, shareB = db ? 1f - shareA : 0f;
            Vector3 axis = alongX ? new Vector3(1, 0) : new Vector3(0, 1);
            if (da) ra.transform.position -= axis * (s * depth * shareA);
            if (db) rb.transform.position += axis * (s * depth * shareB);

            float va = ra == null ? 0 : alongX ? ra.velocity.x : ra.velocity.y;
            float vb = rb == null ? 0 : alongX ? rb.velocity.x : rb.velocity.y;
            if ((va - vb) * s <= 0) return;
            float v = da && db ? (ra.mass * va + rb.mass * vb) / (ra.mass + rb.mass) : da ? vb : va;
            if (da) SetAlong(ra, alongX, v);
            if (db) SetAlong(rb, alongX, v);
        }

        static void SetAlong(Rigidbody2D body, bool alongX, float v)
        {
            if (alongX) body.velocity.x = v;
            else body.velocity.y = v;
        }
    }
}
