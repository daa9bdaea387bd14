// Stand-in for the Unity engine (UnityEngine): colliders, Physics (Raycast, OverlapSphere, trigger messages), Rigidbody, LayerMask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A collider's world shape: a segment a-b swept by radius r (sphere, capsule) or an oriented box (center a, rot, half).
    internal struct Shape
    {
        public bool box;
        public Vector3 a, b, half;
        public Quaternion rot;
        public float r;

        public Vector3 Closest(Vector3 p)
        {
            if (box)
            {
                var l = Quaternion.Inverse(rot) * (p - a);
                l = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
                return a + rot * l;
            }
            var ab = b - a;
            float s = ab.sqrMagnitude;
            return s < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / s);
        }
        Vector3 Middle => box ? a : (a + b) * 0.5f;
        float Extent => box ? half.magnitude : (b - a).magnitude * 0.5f + r;
        public bool Inside(Vector3 p)
        {
            if (!box) return (p - Closest(p)).sqrMagnitude < r * r;
            var l = Quaternion.Inverse(rot) * (p - a);
            return Mathf.Abs(l.x) < half.x && Mathf.Abs(l.y) < half.y && Mathf.Abs(l.z) < half.z;
        }
        // Gap between two convex shapes (alternating projections between their cores), minus the radii.
        public static float Gap(Shape s, Shape t)
        {
            float far = (s.Middle - t.Middle).magnitude - s.Extent - t.Extent;
            if (far > 0) return far;
            Vector3 p = s.Middle, q = t.Closest(p);
            for (int i = 0; i < 12; i++) { p = s.Closest(q); q = t.Closest(p); }
            return (p - q).magnitude - s.r - t.r;
        }
        // Distance along a unit ray to the surface, or -1.
        public float Ray(Vector3 o, Vector3 d, out Vector3 normal)
        {
            normal = Vector3.zero;
            if (box)
            {
                var inv = Quaternion.Inverse(rot);
                Vector3 lo = inv * (o - a), ld = inv * d;
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(ld[i]) < 1e-9f) { if (Math.Abs(lo[i]) > half[i]) return -1; continue; }
                    float t1 = (-half[i] - lo[i]) / ld[i], t2 = (half[i] - lo[i]) / ld[i];
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > tmin) { tmin = t1; axis = i; }
                    tmax = Math.Min(tmax, t2);
                }
                if (tmin > tmax || tmin < 0) return -1;
                var n = Vector3.zero;
                n[axis] = -Math.Sign(ld[axis]);
                normal = rot * n;
                return tmin;
            }
            // Ray against a capsule (a sphere when a == b).
            Vector3 ba = b - a, oa = o - a;
            float baba = Vector3.Dot(ba, ba), bard = Vector3.Dot(ba, d), baoa = Vector3.Dot(ba, oa), rdoa = Vector3.Dot(d, oa), oaoa = Vector3.Dot(oa, oa);
            float hit = -1;
            if (baba > 1e-12f)
            {
                float qa = baba - bard * bard, qb = baba * rdoa - baoa * bard, qc = baba * oaoa - baoa * baoa - r * r * baba, h = qb * qb - qa * qc;
                if (h >= 0 && qa > 1e-12f)
                {
                    float t = (-qb - MathF.Sqrt(h)) / qa, y = baoa + t * bard;
                    if (y > 0 && y < baba) hit = t;
                }
            }
            if (hit < 0)
                foreach (var c in new[] { a, b })
                {
                    var oc = o - c;
                    float sb = Vector3.Dot(d, oc), h = sb * sb - (Vector3.Dot(oc, oc) - r * r);
                    if (h < 0) continue;
                    float t = -sb - MathF.Sqrt(h);
                    if (t >= 0 && (hit < 0 || t < hit)) hit = t;
                }
            if (hit < 0) return -1;
            var p = o + d * hit;
            normal = (p - Closest(p)).normalized;
            return hit;
        }
    }

    public class Collider : Component
    {
        bool on = true;
        public bool enabled { get => on; set { if (on == value) return; on = value; Engine.Refresh(this); } }
        internal override bool IsEnabled => on;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
        internal virtual Shape GetShape() => new Shape { a = transform.position, b = transform.position };
        internal float WorldScale { get { var s = transform.lossyScale; return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
        public Vector3 ClosestPoint(Vector3 position) { var s = GetShape(); var c = s.Closest(position); var d = position - c; return d.magnitude <= s.r ? position : c + d.normalized * s.r; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public Vector3 center { get; set; }
        internal override Shape GetShape() { var c = transform.TransformPoint(center); return new Shape { a = c, b = c, r = radius * WorldScale }; }
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public Vector3 center { get; set; }
        internal override Shape GetShape()
        {
            float s = WorldScale, half = Mathf.Max(0, height / 2 - radius) * s;
            var axis = Vector3.zero;
            axis[direction] = 1;
            Vector3 c = transform.TransformPoint(center), d = transform.TransformDirection(axis) * half;
            return new Shape { a = c - d, b = c + d, r = radius * s };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        internal override Shape GetShape()
        {
            var ls = transform.lossyScale;
            var half = Vector3.Scale(size * 0.5f, new Vector3(Mathf.Abs(ls.x), Mathf.Abs(ls.y), Mathf.Abs(ls.z)));
            return new Shape { box = true, a = transform.TransformPoint(center), rot = transform.rotation, half = half };
        }
    }

    // No meshes here: a MeshCollider is a box of `size` around its transform.
    public class MeshCollider : BoxCollider
    {
        public bool convex { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// This gives the hit collider's own transform, while Unity gives the transform of the
        /// attached rigidbody when the collider has one.
        /// </summary>
        public Transform transform => collider is null ? null : collider.transform;
        public Rigidbody rigidbody => collider is null ? null : collider.attachedRigidbody;
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
        public static bool queriesHitTriggers { get; set; } = true;
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        static IEnumerable<Collider> Live(int mask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            foreach (var c in Engine.components.ToArray())
                if (c is Collider col && col.isOn && !col.destroyed && (mask & (1 << col.gameObject.layer)) != 0 && (triggers || !col.isTrigger))
                    yield return col;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            var d = direction.normalized;
            if (d == Vector3.zero) return hits.ToArray();
            foreach (var c in Live(layerMask, q))
            {
                var s = c.GetShape();
                if (s.Inside(origin)) continue;
                float t = s.Ray(origin, d, out var n);
                if (t >= 0 && t <= maxDistance) hits.Add(new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c });
            }
            // Hits come back sorted nearest first, while Unity's RaycastAll returns them in no set
            // order; Raycast below relies on this sorting to take the closest hit.
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var hits = RaycastAll(origin, direction, maxDistance, layerMask, q);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) =>
            RaycastAll(origin, direction, maxDistance, layerMask, q).Length > 0;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) => Linecast(start, end, out _, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var ball = new Shape { a = position, b = position, r = radius };
            return Live(layerMask, q).Where(c => Shape.Gap(ball, c.GetShape()) <= 0).ToArray();
        }

        // Trigger pairs overlapping after the last Step; a pair whose collider goes away is dropped silently, as in Unity.
        internal static readonly Dictionary<(int, int), (Collider, Collider)> pairs = new Dictionary<(int, int), (Collider, Collider)>();
        internal static void UpdateTriggers()
        {
            var all = Engine.components.OfType<Collider>().Where(c => c.isOn && !c.destroyed)
                .Select(c => (c, shape: c.GetShape(), rb: c.attachedRigidbody)).ToList();
            var now = new Dictionary<(int, int), (Collider, Collider)>();
            foreach (var (t, ts, trb) in all)
                if (t.isTrigger)
                    foreach (var (o, os, orb) in all)
                    {
                        if (ReferenceEquals(t, o) || o.isTrigger && o.id < t.id || ReferenceEquals(t.go, o.go)) continue;
                        if (trb is not null && ReferenceEquals(trb, orb)) continue;
                        if (Shape.Gap(ts, os) <= 0) now[(Math.Min(t.id, o.id), Math.Max(t.id, o.id))] = (t, o);
                    }
            foreach (var kv in pairs)
            {
                var (a, b) = kv.Value;
                if (!now.ContainsKey(kv.Key) && a.isOn && b.isOn) Notify(a, b, "OnTriggerExit");
            }
            foreach (var kv in now)
                if (!pairs.ContainsKey(kv.Key)) { var (a, b) = kv.Value; if (a.isOn && b.isOn) Notify(a, b, "OnTriggerEnter"); }
            pairs.Clear();
            foreach (var kv in now) if (kv.Value.Item1.isOn && kv.Value.Item2.isOn) pairs[kv.Key] = kv.Value;
        }
        static void Notify(Collider a, Collider b, string message)
        {
            Deliver(a, b, message);
            Deliver(b, a, message);
        }
        // To the scripts of the collider's object and of its rigidbody's object (disabled scripts too, as Unity does).
        static void Deliver(Collider self, Collider other, string message)
        {
            var targets = new List<GameObject> { self.go };
            var rb = self.attachedRigidbody;
            if (rb is not null && !ReferenceEquals(rb.go, self.go)) targets.Add(rb.go);
            foreach (var g in targets)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken && !mb.destroyed && g.activeInHierarchy) Engine.Call(mb, message, new object[] { other }, true);
        }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112, FreezeAll = 126 }

    // Keeps mass, velocities and forces; there is no simulation.
    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }
        public Vector3 linearVelocity { get; set; }
        [Obsolete("Unity 6: Rigidbody.velocity has been renamed to linearVelocity")]
        public Vector3 velocity { get => linearVelocity; set => linearVelocity = value; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        Vector3 Change(Vector3 f, ForceMode mode) => mode switch
        {
            ForceMode.Force => f / mass * Time.fixedDeltaTime,
            ForceMode.Acceleration => f * Time.fixedDeltaTime,
            ForceMode.Impulse => f / mass,
            _ => f,
        };
        /// <summary>
        /// The velocity changes at once here, while Unity gathers forces and applies them in the
        /// next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) linearVelocity += Change(force, mode); }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += Change(torque, mode); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(transform.TransformDirection(torque), mode);
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            var d = position - explosionPosition;
            float falloff = explosionRadius > 0 ? 1 - Mathf.Clamp01(d.magnitude / explosionRadius) : 1;
            AddForce((d.normalized + Vector3.up * upwardsModifier).normalized * explosionForce * falloff, mode);
        }
        /// <summary>
        /// The transform jumps at once here, while Unity moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void Sleep() { linearVelocity = angularVelocity = Vector3.zero; }
        /// <summary>
        /// Empty here, since this stub keeps no sleep state to leave; Unity wakes the body so that
        /// it simulates again.
        /// </summary>
        public void WakeUp() { }
    }

    public struct LayerMask
    {
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
        public static int NameToLayer(string layerName)
        {
            int i = Array.IndexOf(Engine.LayerNames, layerName);
            // A name that is not a layer but parses as an integer gives that number here
            // (NameToLayer("3") gives 3), while Unity gives -1 for any name not set as a layer.
            return i >= 0 && layerName != "" ? i : int.TryParse(layerName, out var n) ? n : -1;
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < Engine.LayerNames.Length ? Engine.LayerNames[layer] : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
