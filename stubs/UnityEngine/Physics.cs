// Stand-in for Unity's 2D physics as the game uses it: colliders with bounds, rigidbodies that hold their values,
// and each FixedUpdate, OnTriggerEnter2D/OnTriggerExit2D for enabled trigger colliders whose bounds begin or stop to overlap.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        public Collider2D() { all.Add(this); }
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
        internal virtual Vector2 Size { get { return Vector2.one; } }
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                var c = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
                return new Bounds(c, new Vector3(Mathf.Abs(Size.x * s.x), Mathf.Abs(Size.y * s.y), 0f));
            }
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Bounds x = a.bounds, y = b.bounds;
            return x.min.x <= y.max.x && x.max.x >= y.min.x && x.min.y <= y.max.y && x.max.y >= y.min.y;
        }

        /// <summary>Moves dynamic bodies by their velocity, then sends trigger enter/exit messages for new and ended contacts.</summary>
        internal static void Simulate()
        {
            Collider2D.all.RemoveAll(c => c.destroyed);
            var live = Collider2D.all.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            foreach (var rb in live.Select(c => c.attachedRigidbody).Where(r => r != null && !r.isKinematic && r.simulated).Distinct())
                if (rb.velocity != Vector2.zero) rb.position += rb.velocity * Time.fixedDeltaTime;
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    var a = live[i]; var b = live[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                }
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList()) Send(pair, "OnTriggerEnter2D");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList()) if (!pair.Item1.destroyed && !pair.Item2.destroyed) Send(pair, "OnTriggerExit2D");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send((Collider2D, Collider2D) pair, string message)
        {
            if (pair.Item1.gameObject.activeInHierarchy) pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
            if (pair.Item2.gameObject.activeInHierarchy) pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider
    {
    }
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }
    public static class Physics
    {
        /// <summary>A ray along the camera's view hits the first enabled 3D collider whose bounds hold its x/y (the 2D game's UI picks).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                var b = c.bounds;
                if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                if (ray.origin.x >= b.min.x && ray.origin.x <= b.max.x && ray.origin.y >= b.min.y && ray.origin.y <= b.max.y)
                {
                    hitInfo = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, b.center.z), distance = Mathf.Abs(b.center.z - ray.origin.z) };
                    return true;
                }
            }
            hitInfo = new RaycastHit();
            return false;
        }
    }
}
