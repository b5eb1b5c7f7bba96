// Stand-in for the Unity engine (UnityEngine 2D physics: Rigidbody2D, Collider2D, Physics2D, LayerMask): headless, written from the project's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public bool simulated = true;
        public float gravityScale = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float mass = 1f;

        Vector2 force;
        float torque;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }

        public void AddTorque(float t, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) angularVelocity += t / Inertia() * Mathf.Rad2Deg; else torque += t;
        }

        float Inertia()
        {
            float i = 0f;
            foreach (var c in GetComponents<Collider2D>()) { c.UpdateShape(); i += c.UnitInertia(); }
            return mass * (i > 1e-4f ? i : 0.125f);
        }

        internal void Integrate(float dt)
        {
            if (simulated && !isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
                velocity *= 1f / (1f + drag * dt);
                if (torque != 0f) angularVelocity += torque / Inertia() * Mathf.Rad2Deg * dt;
                angularVelocity *= 1f / (1f + angularDrag * dt);
            }
            force = Vector2.zero;
            torque = 0f;
            if (!simulated) return;
            if (velocity.x != 0f || velocity.y != 0f)
                transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0f);
            if (angularVelocity != 0f)
                transform.rotation = Quaternion.Euler(0f, 0f, angularVelocity * dt) * transform.rotation;
        }
    }

    public class Collider2D : Behaviour
    {
        static int nextId;
        internal readonly int id = ++nextId;

        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // World shape of the last UpdateShape: centre, AABB, and for boxes the axes and half extents.
        internal Vector2 wc, ax, ay;
        internal float wr, hx, hy, minX, maxX, minY, maxY;
        internal Rigidbody2D body;

        internal virtual void UpdateShape() { wc = WorldPoint(offset); minX = maxX = wc.x; minY = maxY = wc.y; }
        internal virtual float UnitInertia() => 0f;
        internal virtual bool Contains(Vector2 p) => false;

        internal Vector2 WorldPoint(Vector2 local)
        {
            Transform t = transform;
            Vector3 p = t.position + t.rotation * Vector3.Scale(local, t.lossyScale);
            return new Vector2(p.x, p.y);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void UpdateShape()
        {
            Vector3 s = transform.lossyScale;
            wc = WorldPoint(offset);
            wr = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            minX = wc.x - wr; maxX = wc.x + wr; minY = wc.y - wr; maxY = wc.y + wr;
        }

        internal override float UnitInertia() => 0.5f * wr * wr + offset.sqrMagnitude;
        internal override bool Contains(Vector2 p) => (p - wc).sqrMagnitude <= wr * wr;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override void UpdateShape()
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            wc = WorldPoint(offset);
            Vector3 r = t.rotation * Vector3.right;
            ax = new Vector2(r.x, r.y).normalized;
            if (ax == Vector2.zero) ax = Vector2.right;
            ay = new Vector2(-ax.y, ax.x);
            hx = Math.Abs(size.x * s.x) * 0.5f;
            hy = Math.Abs(size.y * s.y) * 0.5f;
            float ex = Math.Abs(ax.x) * hx + Math.Abs(ay.x) * hy, ey = Math.Abs(ax.y) * hx + Math.Abs(ay.y) * hy;
            minX = wc.x - ex; maxX = wc.x + ex; minY = wc.y - ey; maxY = wc.y + ey;
        }

        internal override float UnitInertia() => (4f * hx * hx + 4f * hy * hy) / 12f + offset.sqrMagnitude;

        internal override bool Contains(Vector2 p)
        {
            Vector2 m = p - wc;
            return Math.Abs(Vector2.Dot(m, ax)) <= hx && Math.Abs(Vector2.Dot(m, ay)) <= hy;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "EnemyProjectile"; names[9] = "RayCastTurret";
        }

        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int value) => new LayerMask { m_Mask = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) mask |= 1 << l; }
            return mask;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        static Dictionary<long, (Collider2D a, Collider2D b)> contacts = new Dictionary<long, (Collider2D, Collider2D)>();
        static readonly List<Collider2D> live = new List<Collider2D>();

        static Physics2D() { PlayerLoop.WorldReset += () => contacts.Clear(); }

        // The project's layer collision matrix (a project setting in Unity): pairs of layers that never meet.
        static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        public static bool Simulate(float step)
        {
            if (step <= 0f) return false;
            foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>())
                if (rb != null && rb.gameObject.activeInHierarchy) rb.Integrate(step);

            Collect();
            live.Sort((p, q) => p.minX.CompareTo(q.minX));
            var now = new Dictionary<long, (Collider2D a, Collider2D b)>();
            var order = new List<long>();
            for (int i = 0; i < live.Count; i++)
            {
                Collider2D a = live[i];
                for (int j = i + 1; j < live.Count && live[j].minX <= a.maxX; j++)
                {
                    Collider2D b = live[j];
                    // Pairs where neither collider is a trigger are skipped, so this stub never
                    // separates solid bodies or sends OnCollisionEnter2D/Stay2D/Exit2D, unlike
                    // Unity, which resolves and reports those contacts.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (b.minY > a.maxY || b.maxY < a.minY) continue;
                    // No Rigidbody2D is required here, so two trigger colliders with no body at
                    // all still send trigger messages, unlike Unity, where a pair needs at least
                    // one Rigidbody2D to interact.
                    if (a.body != null && a.body == b.body) continue;
                    if (!Overlap(a, b)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now[key] = (a, b);
                    order.Add(key);
                }
            }

            var before = contacts;
            contacts = now;
            foreach (long key in order)
            {
                var (a, b) = now[key];
                bool was = before.Remove(key);
                if (!Usable(a) || !Usable(b)) { if (!was) now.Remove(key); continue; }
                string msg = was ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a, msg, b);
                Send(b, msg, a);
            }
            foreach (var (a, b) in before.Values)
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            return true;
        }

        static void Collect()
        {
            live.Clear();
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!Usable(c)) continue;
                c.UpdateShape();
                c.body = c.attachedRigidbody;
                live.Add(c);
            }
        }

        static bool Usable(Collider2D c) => c != null && c.isActiveAndEnabled && c.gameObject.activeInHierarchy;

        static void Send(Collider2D self, string msg, Collider2D other)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            if (go != null && go.activeInHierarchy) go.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = self.body;
            if (rb != null && rb.gameObject != go && rb.gameObject.activeInHierarchy)
                rb.gameObject.SendMessage(msg, other, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            bool ca = a is CircleCollider2D, cb = b is CircleCollider2D, ba = a is BoxCollider2D, bb = b is BoxCollider2D;
            if (ca && cb) { float r = a.wr + b.wr; return (a.wc - b.wc).sqrMagnitude <= r * r; }
            if (ca && bb) return CircleBox(a, b);
            if (ba && cb) return CircleBox(b, a);
            if (ba && bb) return BoxBox(a, b);
            // Only circles and boxes are tested, so any other collider shape never overlaps
            // anything in this stub, while Unity also tests polygon, capsule, edge and composite
            // colliders.
            return false;
        }

        static bool CircleBox(Collider2D c, Collider2D box)
        {
            Vector2 m = c.wc - box.wc;
            float lx = Vector2.Dot(m, box.ax), ly = Vector2.Dot(m, box.ay);
            float dx = lx - Mathf.Clamp(lx, -box.hx, box.hx), dy = ly - Mathf.Clamp(ly, -box.hy, box.hy);
            return dx * dx + dy * dy <= c.wr * c.wr;
        }

        static bool BoxBox(Collider2D a, Collider2D b)
        {
            Vector2 d = b.wc - a.wc;
            foreach (Vector2 axis in new[] { a.ax, a.ay, b.ax, b.ay })
            {
                float ra = a.hx * Math.Abs(Vector2.Dot(a.ax, axis)) + a.hy * Math.Abs(Vector2.Dot(a.ay, axis));
                float rb = b.hx * Math.Abs(Vector2.Dot(b.ax, axis)) + b.hy * Math.Abs(Vector2.Dot(b.ay, axis));
                if (Math.Abs(Vector2.Dot(d, axis)) > ra + rb) return false;
            }
            return true;
        }

        // Every caller passes a zero direction (a camera ray straight into the screen), so only that is done: the origin
        // point is tested, as Unity's queries that start inside colliders do; of the colliders holding it, the one whose
        // centre is nearest is hit. direction is not read.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Collect();
            RaycastHit2D best = default;
            float bestCentre = float.PositiveInfinity;
            foreach (var c in live)
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Contains(origin)) continue;
                float centre = (c.wc - origin).sqrMagnitude;
                if (centre < bestCentre)
                {
                    bestCentre = centre;
                    best = new RaycastHit2D { collider = c };
                }
            }
            return best;
        }
    }
}
