// Stand-in for UnityEngine.Physics: ray, sphere and line casts against the colliders' shapes, and each frame the trigger messages (OnTriggerEnter/Stay/Exit) of overlapping colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        // The project's layers (Unity's own and those of LayerManager).
        private static readonly string[] _names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Weapon", "Reflect", "AirWall", "Grass",
            "Player", "Building", "Collector", "CamWall", "Wall", "ActiveSkin", "Ground", "PlayerIgnoreWall", "PlayerRole", "MapBorder"
        };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(_names, layerName);
        }
    }

    public static class Physics
    {
        private static readonly bool[,] _ignored = new bool[32, 32];
        private static Dictionary<long, Collider[]> _touching = new Dictionary<long, Collider[]>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            _ignored[layer1, layer2] = _ignored[layer2, layer1] = ignore;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return First(Cast(origin, direction, 0f, maxDistance, layerMask, false), out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, 0f, maxDistance, layerMask, false).Count > 0;
        }

        /// <summary>
        /// Unity returns these hits in no set order, but here Cast sorts them nearest first.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, 0f, maxDistance, layerMask, false).ToArray();
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return First(Cast(origin, direction, radius, maxDistance, layerMask, false), out hitInfo);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, radius, maxDistance, layerMask, false).Count > 0;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, radius, maxDistance, layerMask, true).ToArray();
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return Cast(start, end - start, 0f, (end - start).magnitude, layerMask, false).Count > 0;
        }

        private static bool First(List<RaycastHit> hits, out RaycastHit hitInfo)
        {
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        // Sweeps a sphere of the radius (a ray when 0) along the direction; the distance to a convex shape along the
        // path is convex, so its least value is found by ternary search and the first touch by bisection before it.
        // A shape the sweep starts in is left out, except by the *All casts of a sphere (distance 0, as Unity reports it).
        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, bool startOverlaps)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in Collider._all.ToArray())
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                // How far the swept sphere is from the shape (within a rounding error counts as touching).
                System.Func<float, float> gap = t => Vector3.Distance(origin + dir * t, c.Closest(origin + dir * t)) - radius - 1e-4f;
                if (gap(0f) <= 0f)
                {
                    if (startOverlaps)
                    {
                        hits.Add(new RaycastHit { normal = -dir, collider = c });
                    }
                    continue;
                }
                float lo, hi;
                if (!Slab(c, origin, dir, radius, maxDistance, out lo, out hi))
                {
                    continue;
                }
                for (int i = 0; i < 60; i++)
                {
                    float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                    if (gap(m1) <= gap(m2))
                    {
                        hi = m2;
                    }
                    else
                    {
                        lo = m1;
                    }
                }
                float end = (lo + hi) * 0.5f, start = 0f;
                if (gap(end) > 0f)
                {
                    continue;
                }
                // The first touch is found by 40 halvings and lies where the gap reaches the 1e-4
                // margin, so a ray's hit point sits just outside the surface rather than on it, as
                // Unity would give it.
                for (int i = 0; i < 40; i++)
                {
                    float mid = (start + end) * 0.5f;
                    if (gap(mid) > 0f)
                    {
                        start = mid;
                    }
                    else
                    {
                        end = mid;
                    }
                }
                Vector3 centre = origin + dir * end, back = origin + dir * Mathf.Max(0f, end - 0.01f);
                hits.Add(new RaycastHit
                {
                    point = radius > 0f ? c.Closest(centre) : centre,
                    normal = (back - c.Closest(back)).normalized,
                    distance = end,
                    collider = c
                });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        // Where the path crosses the shape's box grown by the radius, within the cast's length.
        private static bool Slab(Collider c, Vector3 origin, Vector3 dir, float radius, float maxDistance, out float lo, out float hi)
        {
            Vector3 min, max;
            c.GetBox(out min, out max);
            lo = 0f;
            hi = Mathf.Min(maxDistance, 1e6f);
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, a = { min.x, min.y, min.z }, b = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                float p = a[i] - radius, q = b[i] + radius;
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < p || o[i] > q)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (p - o[i]) / d[i], t2 = (q - o[i]) / d[i];
                lo = Mathf.Max(lo, Mathf.Min(t1, t2));
                hi = Mathf.Min(hi, Mathf.Max(t1, t2));
            }
            return lo <= hi;
        }

        // Once a frame: every pair of live colliders, one of them a trigger, whose shapes meet.
        internal static void Step(float dt)
        {
            // Only trigger messages come from here: pairs with no trigger send no OnCollision
            // messages and are never pushed apart, as solid bodies with a Rigidbody would be in
            // Unity.
            Collider._all.RemoveAll(c => c._destroyed);
            List<Collider> live = Collider._all.FindAll(c => c.Live);
            Vector3[] min = new Vector3[live.Count], max = new Vector3[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                live[i].GetBox(out min[i], out max[i]);
            }
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    // Unity sends trigger messages only when one of the pair has a Rigidbody, but
                    // here any two colliders on different objects qualify on the box test and Meet
                    // alone.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && !_ignored[a.gameObject.layer, b.gameObject.layer]
                        && min[i].x <= max[j].x && min[j].x <= max[i].x && min[i].y <= max[j].y && min[j].y <= max[i].y
                        && min[i].z <= max[j].z && min[j].z <= max[i].z && Meet(a, b))
                    {
                        now[Key(a, b)] = new[] { a, b };
                    }
                }
            }
            Dictionary<long, Collider[]> before = _touching;
            _touching = now;
            foreach (KeyValuePair<long, Collider[]> pair in now)
            {
                Send(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (KeyValuePair<long, Collider[]> pair in before)
            {
                // As in Unity, a collider that was disabled or destroyed meanwhile sends no exit.
                if (!now.ContainsKey(pair.Key) && pair.Value[0].Live && pair.Value[1].Live)
                {
                    Send(pair.Value, "OnTriggerExit");
                }
            }
        }

        private static long Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
        }

        // Projects back and forth between the two convex shapes: the points meet when the shapes share one.
        private static bool Meet(Collider a, Collider b)
        {
            Vector3 p = a.Closest(b.transform.position);
            for (int i = 0; i < 32; i++)
            {
                Vector3 q = b.Closest(p);
                p = a.Closest(q);
                if (Vector3.Distance(p, q) < 1e-3f)
                {
                    return true;
                }
            }
            return false;
        }

        private static void Send(Collider[] pair, string message)
        {
            for (int i = 0; i < 2; i++)
            {
                Collider self = pair[i], other = pair[1 - i];
                if (!self._destroyed && self.gameObject != null)
                {
                    self.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
