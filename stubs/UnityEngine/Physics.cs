// Stand-in for Unity's physics, plain: axis-aligned boxes at their transforms' world position and
// scale (rotation ignored), Raycast against layers, and OnTriggerEnter when a trigger starts to
// overlap another collider.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual (Vector3 min, Vector3 max) Bounds() => (transform.position, transform.position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(center, s);
            Vector3 h = new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), System.Math.Abs(size.z * s.z)) * 0.5f;
            return (c - h, c + h);
        }
    }

    /// <summary>
    /// A Rigidbody in this stub has no members and never moves, unlike Unity's, which is simulated
    /// with gravity, velocity and forces; here it only marks where trigger messages go.
    /// </summary>
    public class Rigidbody : Component { }
    public class Rigidbody2D : Component { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        static List<Collider> Active() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            Vector3 d = direction / direction.magnitude;
            foreach (var c in Active())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Bounds();
                if (Inside(origin, min, max)) continue;
                float? t = Slab(origin, d, min, max);
                if (t.HasValue && t.Value <= maxDistance && t.Value < best)
                {
                    best = t.Value;
                    hitInfo = new RaycastHit { collider = c, distance = t.Value, point = origin + d * t.Value };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        static float? Slab(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float tmin = 0f, tmax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return null;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = System.Math.Max(tmin, t1);
                tmax = System.Math.Min(tmax, t2);
                if (tmin > tmax) return null;
            }
            return tmin;
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;

        // After the Update pass: each pair, one of them a trigger, that starts to overlap.
        internal static void Step()
        {
            var all = Active();
            var bounds = all.ToDictionary(c => c, c => c.Bounds());
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var a = all[i]; var b = all[j];
                    // A pair counts as soon as either side is a trigger, even if neither has a
                    // Rigidbody, unlike Unity, which sends trigger messages only when at least one
                    // of the two has a Rigidbody.
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (a.gameObject == b.gameObject || !Overlap(bounds[a], bounds[b])) continue;
                    var key = (a, b);
                    now.Add(key);
                    if (!overlaps.Contains(key)) entered.Add(key);
                }
            overlaps.Clear();
            overlaps.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider self, Collider other)
        {
            var targets = new List<GameObject> { self.gameObject };
            for (var t = self.transform.parent; t != null; t = t.parent)
                if (t.GetComponent<Rigidbody>() != null) { targets.Add(t.gameObject); break; }
            foreach (var g in targets)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (mb.enabled && g.activeInHierarchy) Engine.Call(mb, "OnTriggerEnter", other);
        }
    }
}
