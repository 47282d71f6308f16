// Stand-in for Unity's 2D physics: colliders as bounds, raycasts honouring layer masks, trigger
// messages each physics step, simple rigidbody motion, and the layer table. It does no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        // The game's layer table: Unity's built-in layers, the layers src/ names, and Ground for the
        // floors and walls in the collision masks; layer 22 stays unnamed, src/ sets it by number.
        static readonly string[] sNames = new string[32];
        static LayerMask()
        {
            var names = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
                "Player", "PlayerDodge", "Enemy", "P_Bullet", "Counter_Bullet", "PlayerGrab", "Ground" };
            Array.Copy(names, sNames, names.Length);
        }
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int NameToLayer(string name) => Array.IndexOf(sNames, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? sNames[layer] ?? "" : "";
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public partial class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float angularVelocity;
        public RigidbodyType2D bodyType;
        public bool simulated = true;
        public float mass = 1;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
            => velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        /// <summary>
        /// MovePosition sets the position at once here, while Unity moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
    }

    public partial class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public virtual Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.zero);
        internal virtual bool Contains(Vector2 p) => bounds.Contains(p);
        public bool OverlapPoint(Vector2 p) => Contains(p);
        public bool IsTouching(Collider2D other) => Physics2D.Overlaps(this, other);
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// edgeRadius plays no part in bounds, overlaps or raycasts here; in Unity it enlarges the
        /// box outward by that radius and rounds its corners.
        /// </summary>
        public float edgeRadius;
        public override Bounds bounds
        {
            get
            {
                // The box's corners through the transform, then their bounding box.
                var h = size * 0.5f;
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue), max = new Vector3(float.MinValue, float.MinValue);
                foreach (var c in new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(-h.x, h.y), new Vector2(h.x, h.y) })
                {
                    var p = transform.TransformPoint(offset + c);
                    min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                    max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public partial class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        float WorldRadius { get { var s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        public override Bounds bounds => new Bounds(transform.TransformPoint(offset), Vector3.one * (2 * WorldRadius));
        internal override bool Contains(Vector2 p) => ((Vector2)transform.TransformPoint(offset) - p).magnitude <= WorldRadius;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point, normal;
        public float distance, fraction;
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers = true;
        public static bool queriesStartInColliders = true;

        static HashSet<(Collider2D, Collider2D)> sContacts = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>Every collider of the scene's objects, in the order they were added.</summary>
        internal static readonly List<Collider2D> sColliders = new List<Collider2D>();

        internal static void Reset() { sContacts.Clear(); sColliders.Clear(); }

        static List<Collider2D> Live()
        {
            sColliders.RemoveAll(c => c.mDestroyed);
            return sColliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
        }

        internal static bool Overlaps(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return ((Vector2)ca.bounds.center - (Vector2)cb.bounds.center).magnitude <= ca.bounds.extents.x + cb.bounds.extents.x;
            if (a is CircleCollider2D || b is CircleCollider2D)
            {
                var circle = (a as CircleCollider2D) ?? (CircleCollider2D)b;
                var box = circle == a ? b.bounds : a.bounds;
                var c = circle.bounds.center;
                var near = new Vector2(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y));
                return (near - (Vector2)c).magnitude <= circle.bounds.extents.x;
            }
            return a.bounds.Intersects(b.bounds);
        }

        /// <summary>One physics step: rigidbody motion, then trigger Enter/Stay/Exit messages.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (var go in Frame.sObjects.ToArray())
            {
                if (go.mDestroyed || !go.activeInHierarchy) continue;
                var rb = go.GetComponent<Rigidbody2D>();
                if (rb == null || !rb.simulated || rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic) rb.velocity += gravity * rb.gravityScale * dt;
                if (rb.velocity != Vector2.zero) go.transform.position += (Vector3)(rb.velocity * dt);
            }

            // Sweep along x: only pairs whose bounds overlap in x are tested.
            var cols = Live().Select(c => (c, b: c.bounds)).OrderBy(e => e.b.min.x).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count && cols[j].b.min.x <= cols[i].b.max.x; j++)
                {
                    var a = cols[i].c; var b = cols[j].c;
                    // Only pairs with a trigger get messages here, and neither collider needs a
                    // Rigidbody2D; Unity sends trigger messages only when at least one side has a
                    // Rigidbody2D, and also sends collision messages and resolves solid contacts,
                    // which this step never does.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    if (!cols[i].b.Intersects(cols[j].b) || !Overlaps(a, b)) continue;
                    var key = a.mId < b.mId ? (a, b) : (b, a);
                    now.Add(key);
                }
            var old = sContacts;
            sContacts = now;
            foreach (var p in now) Notify(p, old.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var p in old)
                if (!now.Contains(p) && !p.Item1.mDestroyed && !p.Item2.mDestroyed) Notify(p, "OnTriggerExit2D");
        }

        static void Notify((Collider2D a, Collider2D b) p, string message)
        {
            Deliver(p.a, p.b, message);
            Deliver(p.b, p.a, message);
        }

        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (self.mDestroyed || other.mDestroyed) return;
            var go = self.gameObject;
            Frame.Send(go, message, other);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go) Frame.Send(rb.gameObject, message, other);
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        /// <summary>The nearest collider on the mask that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            direction.Normalize();
            if (direction == Vector2.zero) return best;
            float bestT = float.MaxValue;
            foreach (var c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
                if (!Cast(c, origin, direction, out float t, out Vector2 normal) || t > distance || t >= bestT) continue;
                bestT = t;
                best = new RaycastHit2D { collider = c, distance = t, point = origin + direction * t, normal = normal,
                    fraction = float.IsInfinity(distance) ? 0 : t / distance };
            }
            return best;
        }

        static bool Cast(Collider2D c, Vector2 o, Vector2 d, out float t, out Vector2 normal)
        {
            t = 0; normal = -d;
            if (c.Contains(o)) return queriesStartInColliders;
            var b = c.bounds;
            if (c is CircleCollider2D)
            {
                Vector2 ctr = b.center, m = o - ctr;
                float r = b.extents.x, bq = Vector2.Dot(m, d), cq = Vector2.Dot(m, m) - r * r, disc = bq * bq - cq;
                if (disc < 0 || bq > 0) return false;
                t = -bq - Mathf.Sqrt(disc);
                normal = (o + d * t - ctr).normalized;
                return true;
            }
            // Slab test against the box.
            float tmin = float.MinValue, tmax = float.MaxValue;
            Vector2 nmin = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                if (Mathf.Abs(da) < 1e-9f) { if (oa < lo || oa > hi) return false; continue; }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                var n = axis == 0 ? new Vector2(-Mathf.Sign(da), 0) : new Vector2(0, -Mathf.Sign(da));
                if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; nmin = n; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            t = tmin; normal = nmin;
            return true;
        }

        /// <summary>
        /// OverlapPoint, OverlapCircleAll and OverlapBox ignore queriesHitTriggers here, which
        /// Unity applies to these queries too.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
            => Live().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Contains(point));
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
            => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();
        /// <summary>
        /// A collider counts when the nearest point of its bounding box lies within radius, so
        /// circles and rotated boxes are tested by that box rather than by their own shape as in
        /// Unity.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
            => Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && (c.Contains(point)
                || (new Vector2(Mathf.Clamp(point.x, c.bounds.min.x, c.bounds.max.x), Mathf.Clamp(point.y, c.bounds.min.y, c.bounds.max.y)) - point).magnitude <= radius)).ToArray();
        /// <summary>
        /// angle is ignored here, so the box stays axis-aligned, while Unity rotates it by that
        /// many degrees.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
            => Live().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.Intersects(new Bounds(point, size)));
    }
}
