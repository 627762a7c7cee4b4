// Stand-in for DOTween's shortcuts: tweens of a transform's position, rotation and scale and of a UI graphic's colour, starting from the value held when the tween starts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.position, t => target.position = start + (endValue - start) * t);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition, t => target.localPosition = start + (endValue - start) * t);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = target.localPosition.y, t =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, start + (endValue - start) * t, p.z);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            Vector3 end = Vector3.one * endValue;
            return new Tweener(target, duration, () => start = target.localScale, t => target.localScale = start + (end - start) * t);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 start = Vector3.zero, change = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = target.eulerAngles;
                change = RotationChange(start, endValue, mode);
            }, t => target.eulerAngles = start + change * t);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero, change = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                start = target.localEulerAngles;
                change = RotationChange(start, endValue, RotateMode.Fast);
            }, t => target.localEulerAngles = start + change * t);
        }

        /// <summary>
        /// The randomness argument is ignored here: the shake is a fixed sine along strength that
        /// fades to zero, where DOTween shakes in random directions.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localPosition,
                t => target.localPosition = start + strength * ((1f - t) * Mathf.Sin(t * duration * vibrato * 2f * Mathf.PI)));
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 start = Vector3.zero;
            Sequence s = DOTween.Sequence();
            s._target = target;
            s.Append(new Tweener(target, duration, () => start = target.position, t =>
            {
                float p = t * numJumps % 1f;
                target.position = start + (endValue - start) * t + Vector3.up * (jumpPower * 4f * p * (1f - p));
            }).SetEase(Ease.Linear));
            return s;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            int killed = 0;
            foreach (Tween t in DOTween._tweens.ToArray())
            {
                if (!t._killed && ReferenceEquals(t._target, target))
                {
                    t.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        private static Vector3 RotationChange(Vector3 from, Vector3 to, RotateMode mode)
        {
            Vector3 change = to - from;
            if (mode == RotateMode.Fast)
            {
                change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
            }
            return change;
        }

        private static float Shortest(float angle)
        {
            float d = Mathf.Repeat(angle, 360f);
            return d > 180f ? d - 360f : d;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            Color start = Color.white;
            return new Tweener(target, duration, () => start = target.color,
                t => target.color = new Color(start.r, start.g, start.b, start.a + (endValue - start.a) * t));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color s = Color.white;
            return new Tweener(target, duration, () => s = target.color, t => target.color = new Color(
                s.r + (endValue.r - s.r) * t, s.g + (endValue.g - s.g) * t, s.b + (endValue.b - s.b) * t, s.a + (endValue.a - s.a) * t));
        }
    }
}
