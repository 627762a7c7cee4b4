// Stand-in for UnityEngine's colliders: spheres, boxes and capsules placed by their transform (centre, size, radius, height, position, rotation, lossyScale), which the Physics stand-in tests.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        internal static readonly List<Collider> _all = new List<Collider>();

        public bool enabled = true;
        public bool isTrigger;

        protected Collider()
        {
            _all.Add(this);
        }

        internal bool Live
        {
            get { return !_destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 min, max;
                GetBox(out min, out max);
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        public Vector3 ClosestPoint(Vector3 position)
        {
            return Closest(position);
        }

        internal abstract Vector3 Closest(Vector3 p);

        internal abstract void GetBox(out Vector3 min, out Vector3 max);

        // A sphere swept along the segment a-b (a capsule; a sphere when a == b).
        internal static Vector3 RoundClosest(Vector3 a, Vector3 b, float r, Vector3 p)
        {
            Vector3 ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            Vector3 s = len2 > 0f ? a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2) : a;
            Vector3 d = p - s;
            float m = d.magnitude;
            return m <= r ? p : s + d * (r / m);
        }

        internal static void RoundBox(Vector3 a, Vector3 b, float r, out Vector3 min, out Vector3 max)
        {
            min = new Vector3(Mathf.Min(a.x, b.x) - r, Mathf.Min(a.y, b.y) - r, Mathf.Min(a.z, b.z) - r);
            max = new Vector3(Mathf.Max(a.x, b.x) + r, Mathf.Max(a.y, b.y) + r, Mathf.Max(a.z, b.z) + r);
        }

        internal void Capsule(Vector3 center, float radius, float height, out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.z));
            Vector3 half = transform.up * Mathf.Max(0f, height * Mathf.Abs(s.y) * 0.5f - r);
            Vector3 c = transform.TransformPoint(center);
            a = c - half;
            b = c + half;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        private void World(out Vector3 c, out float r)
        {
            Vector3 s = transform.lossyScale;
            c = transform.TransformPoint(center);
            r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c;
            float r;
            World(out c, out r);
            return RoundClosest(c, c, r, p);
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c;
            float r;
            World(out c, out r);
            RoundBox(c, c, r, out min, out max);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p), e = size * 0.5f;
            l = new Vector3(Mathf.Clamp(l.x, center.x - e.x, center.x + e.x), Mathf.Clamp(l.y, center.y - e.y, center.y + e.y), Mathf.Clamp(l.z, center.z - e.z, center.z + e.z));
            return transform.TransformPoint(l);
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 e = size * 0.5f;
            min = max = transform.TransformPoint(center - e);
            for (int i = 1; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
                Vector3 lo, hi;
                RoundBox(min, p, 0f, out min, out hi);
                RoundBox(max, p, 0f, out lo, out max);
            }
        }
    }

    /// <summary>
    /// The capsule here always lies along the transform's up axis, while Unity's CapsuleCollider
    /// has a direction setting that can lay it along X or Z instead.
    /// </summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 a, b;
            float r;
            Capsule(center, radius, height, out a, out b, out r);
            return RoundClosest(a, b, r, p);
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 a, b;
            float r;
            Capsule(center, radius, height, out a, out b, out r);
            RoundBox(a, b, r, out min, out max);
        }
    }

    // A character's capsule, of Unity's default size (height 2, radius 0.5).
    public class CharacterController : Collider
    {
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 a, b;
            float r;
            Capsule(Vector3.zero, 0.5f, 2f, out a, out b, out r);
            return RoundClosest(a, b, r, p);
        }

        internal override void GetBox(out Vector3 min, out Vector3 max)
        {
            Vector3 a, b;
            float r;
            Capsule(Vector3.zero, 0.5f, 2f, out a, out b, out r);
            RoundBox(a, b, r, out min, out max);
        }
    }

    /// <summary>
    /// Empty in this stub, with no mass, velocity or forces, unlike Unity's Rigidbody.
    /// </summary>
    public class Rigidbody : Component
    {
    }
}
