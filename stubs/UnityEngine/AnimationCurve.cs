// Stand-in for UnityEngine: AnimationCurve, keys joined by smooth (Hermite) segments, flat at a peak, clamped at both ends
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Serializable]
    public class AnimationCurve
    {
        /// <summary>
        /// Keys hold only time and value; Unity's Keyframe also stores in and out tangents and
        /// weights, which here are always derived from the neighbouring keys.
        /// </summary>
        readonly List<Vector2> _keys = new List<Vector2>();

        public int AddKey(float time, float value)
        {
            int i = 0;
            while (i < _keys.Count && _keys[i].x < time)
                i++;
            if (i < _keys.Count && _keys[i].x == time)
                return -1;
            _keys.Insert(i, new Vector2(time, value));
            return i;
        }

        public float Evaluate(float time)
        {
            int n = _keys.Count;
            if (n == 0)
                return 0f;
            if (time <= _keys[0].x)
                return _keys[0].y;
            if (time >= _keys[n - 1].x)
                return _keys[n - 1].y;
            int i = 0;
            while (_keys[i + 1].x < time)
                i++;
            Vector2 k0 = _keys[i], k1 = _keys[i + 1];
            float dt = k1.x - k0.x, s = (time - k0.x) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * k0.y + (s3 - 2f * s2 + s) * dt * Tangent(i)
                + (-2f * s3 + 3f * s2) * k1.y + (s3 - s2) * dt * Tangent(i + 1);
        }

        float Tangent(int i)
        {
            Vector2 a = _keys[i > 0 ? i - 1 : i], k = _keys[i], b = _keys[i < _keys.Count - 1 ? i + 1 : i];
            if (i > 0 && i < _keys.Count - 1 && (k.y - a.y) * (b.y - k.y) <= 0f)
                return 0f;
            return (b.y - a.y) / (b.x - a.x);
        }
    }
}
