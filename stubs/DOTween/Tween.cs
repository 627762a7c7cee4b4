// Stand-in for DOTween: a tween runs after its delay for its duration and loops, eased, and calls OnStart, OnUpdate and OnComplete; a sequence runs its parts one after another.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object _target;
        internal float _duration, _delay, _position;
        internal int _loops = 1;
        internal LoopType _loopType;
        internal Ease _ease = Ease.OutQuad;
        internal bool _unscaled, _playing = true, _started, _completed, _killed;
        internal TweenCallback _onStart, _onUpdate;

        public TweenCallback onComplete;

        internal float FullLength
        {
            get { return _delay + (_loops < 0 ? float.PositiveInfinity : _duration * _loops); }
        }

        protected abstract void Begin();

        protected abstract void Apply(float t);

        internal void Goto(float position)
        {
            _position = position;
            if (_completed || _killed || position < _delay)
            {
                return;
            }
            if (!_started)
            {
                _started = true;
                Begin();
                _onStart?.Invoke();
            }
            float active = position - _delay;
            bool done = _loops >= 0 && active >= _duration * _loops;
            float t = 1f;
            if (_duration > 0f)
            {
                int loop = done ? _loops - 1 : (int)(active / _duration);
                t = done ? 1f : active / _duration - loop;
                if (_loopType == LoopType.Yoyo && loop % 2 == 1)
                {
                    t = 1f - t;
                }
            }
            Apply(DOTween.Evaluate(_ease, t));
            _onUpdate?.Invoke();
            if (done && !_killed)
            {
                _completed = true;
                onComplete?.Invoke();
            }
        }

        public void Kill(bool complete = false)
        {
            if (complete && _loops >= 0)
            {
                Goto(FullLength);
            }
            _killed = true;
        }

        public bool IsPlaying()
        {
            return _playing && !_completed && !_killed;
        }
    }

    public class Tweener : Tween
    {
        private readonly Action _begin;
        private readonly Action<float> _apply;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            _apply = apply;
            DOTween.Add(this);
        }

        protected override void Begin()
        {
            _begin();
        }

        protected override void Apply(float t)
        {
            _apply(t);
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _parts = new List<KeyValuePair<float, Tween>>();

        internal Sequence()
        {
            _ease = Ease.Linear;
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            DOTween._tweens.Remove(t);
            _parts.Add(new KeyValuePair<float, Tween>(_duration, t));
            _duration += t.FullLength;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            _duration += interval;
            return this;
        }

        protected override void Begin()
        {
        }

        protected override void Apply(float t)
        {
            float position = t * _duration;
            foreach (KeyValuePair<float, Tween> part in _parts)
            {
                // A part that has completed ignores any later Goto, so a sequence that loops never
                // replays or rewinds its parts, where DOTween plays them again on each loop.
                if (position >= part.Key)
                {
                    part.Value.Goto(position - part.Key);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t._ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t._delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t._loops = loops;
            t._loopType = loopType;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t._unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t._onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t._playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t._playing = false;
            return t;
        }
    }
}
