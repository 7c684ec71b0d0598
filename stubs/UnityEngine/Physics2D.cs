// Stand-in for Unity's 2D physics (UnityEngine): bodies that move, overlap tests and trigger/collision messages; no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>
        /// Gravity is never applied here, since Simulate moves a body only by its velocity or a
        /// MovePosition target, so gravityScale has no effect. In Unity a dynamic body with a
        /// nonzero gravityScale falls under Physics2D.gravity.
        /// </summary>
        public float gravityScale = 1f;
        internal Vector2? target;

        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void MovePosition(Vector2 position) => target = position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>
        /// The offset is added in world units, without the transform's rotation or scale. Unity
        /// treats a collider's offset as local to its transform, so a scaled or rotated object gets
        /// a different center here.
        /// </summary>
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal float ScaleXY => Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
        internal virtual Vector2 HalfExtents => Vector2.zero;
        internal virtual float Radius => 0f;
        internal bool IsCircle => this is CircleCollider2D;

        public bool OverlapPoint(Vector2 point) => Physics2D.Overlaps(this, point, 0f);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * ScaleXY;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfExtents => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x), Mathf.Abs(size.y * transform.lossyScale.y)) / 2f;
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) => this.collider = collider;

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        static readonly bool[,] ignored = new bool[32, 32];
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) => ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        /// <summary>
        /// A mask of -1 takes every layer. Unity's default, DefaultRaycastLayers, leaves out the
        /// Ignore Raycast layer.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlaps(c, point, radius)).ToArray();

        internal static void Reset()
        {
            Array.Clear(ignored);
            touching.Clear();
        }

        static List<Collider2D> Colliders() => World.LiveComponents().OfType<Collider2D>().Where(c => c.enabled).ToList();

        // A circle at point with the given radius against a collider's shape (axis-aligned boxes).
        internal static bool Overlaps(Collider2D c, Vector2 point, float radius)
        {
            Vector2 d = point - c.Center;
            if (c.IsCircle) return d.magnitude <= c.Radius + radius;
            Vector2 h = c.HalfExtents;
            Vector2 nearest = new Vector2(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y));
            return (d - nearest).magnitude <= radius;
        }

        static bool Overlaps(Collider2D a, Collider2D b)
        {
            if (a.IsCircle) return Overlaps(b, a.Center, a.Radius);
            if (b.IsCircle) return Overlaps(a, b.Center, b.Radius);
            Vector2 d = a.Center - b.Center, h = a.HalfExtents + b.HalfExtents;
            return Mathf.Abs(d.x) <= h.x && Mathf.Abs(d.y) <= h.y;
        }

        // One fixed step: bodies move, then pairs that start or stop touching get their messages.
        internal static void Simulate()
        {
            foreach (Rigidbody2D body in World.LiveComponents().OfType<Rigidbody2D>())
            {
                if (body.target.HasValue) body.position = body.target.Value;
                else if (body.velocity != Vector2.zero) body.position += body.velocity * Time.fixedDeltaTime;
                body.target = null;
            }
            List<Collider2D> all = Colliders();
            List<Rigidbody2D> bodies = all.Select(c => c.attachedRigidbody).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (ra == rb || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (Overlaps(a, b)) now.Add((a, b));
                }
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            var exited = touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && p.Item1.enabled && p.Item2.enabled).ToList();
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in entered) Notify(a, b, "Enter");
            foreach (var (a, b) in exited) Notify(a, b, "Exit");
        }

        static void Notify(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a, b, trigger ? "OnTrigger" + phase + "2D" : "OnCollision" + phase + "2D", trigger);
            Send(b, a, trigger ? "OnTrigger" + phase + "2D" : "OnCollision" + phase + "2D", trigger);
        }

        static void Send(Collider2D self, Collider2D other, string message, bool trigger)
        {
            if (!self || !other) return;
            object arg = trigger ? other : new Collision2D(other);
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (mb.awoken && !mb.destroyed) EngineLoop.Send(mb, message, arg);
        }
    }

    public static class Physics
    {
        // 3D physics: it has no bearing on 2D colliders, as in Unity.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }
    }

    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        public int value;

        static LayerMask() { Reset(); }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static void DefineLayer(int index, string name) => names[index] = name;
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => names[layer] ?? "";

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | (1 << i));

        internal static void Reset()
        {
            Array.Clear(names);
            // Only layer 0 gets a built-in name here. Unity also names layers such as Ignore
            // Raycast, Water and UI, so NameToLayer returns -1 for those until DefineLayer is
            // called.
            names[0] = "Default";
        }
    }
}
