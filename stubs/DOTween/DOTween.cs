// Stand-in for DOTween: tweens that move a value over their duration, advanced once a frame by a hidden engine object, then call their callbacks.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only six eases here, fewer than DOTween's Ease offers.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutCubic,
        OutQuart,
        OutExpo,
        OutElastic
    }

    /// <summary>
    /// No Incremental, which DOTween's LoopType also has.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// No WorldAxisAdd or LocalAxisAdd, which DOTween's RotateMode also has.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public static class DOTween
    {
        internal static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _component;

        internal static void Add(Tween tween)
        {
            if (!_component)
            {
                _tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                _component = go.AddComponent<DOTweenComponent>();
            }
            _tweens.Add(tween);
        }

        internal static void Tick()
        {
            foreach (Tween t in _tweens.ToArray())
            {
                if (!t._killed && t._target is Object o && o == null)
                {
                    t._killed = true;
                }
                if (!t._killed && t._playing)
                {
                    t.Goto(t._position + (t._unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
                }
                if (t._completed)
                {
                    t._killed = true;
                }
            }
            _tweens.RemoveAll(t => t._killed);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.OutCubic:
                    return 1f - Mathf.Pow(1f - t, 3f);
                case Ease.OutQuart:
                    return 1f - Mathf.Pow(1f - t, 4f);
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.OutElastic:
                    return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int start = 0;
            return new Tweener(null, duration, () => start = getter(), t => setter((int)System.Math.Round(start + (endValue - start) * t)));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 start = Vector2.zero;
            return new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Tick();
        }
    }
}
