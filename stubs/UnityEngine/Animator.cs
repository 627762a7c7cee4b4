// Stand-in for UnityEngine.Animator: no clips here, so a played state lasts one second of animator time (scaled by speed) and then reports its end (normalizedTime >= 1); a cross-fade hands over after its duration; parameters hold the values set.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0
    }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
        internal object _value;
    }

    public struct AnimatorStateInfo
    {
        private readonly float _time;

        internal AnimatorStateInfo(float time, float length)
        {
            _time = time;
            this.length = length;
        }

        public float length { get; }

        public float normalizedTime
        {
            get { return _time / length; }
        }
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        private const float StateLength = 1f;
        private readonly Dictionary<string, AnimatorControllerParameter> _parameters = new Dictionary<string, AnimatorControllerParameter>();
        private string _state;
        private float _time;
        private string _next;
        private float _fade;
        private float _fadeTime;

        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;

        public AnimatorControllerParameter[] parameters
        {
            get { return _parameters.Values.ToArray(); }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (!float.IsNegativeInfinity(normalizedTime) || stateName != _state)
            {
                _time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * StateLength;
            }
            _state = stateName;
            _next = null;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            _next = stateName;
            _fade = 0f;
            _fadeTime = normalizedTransitionDuration * StateLength;
        }

        public bool IsInTransition(int layerIndex)
        {
            return _next != null;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_time, StateLength);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return _next == null ? default(AnimatorStateInfo) : new AnimatorStateInfo(_fade, StateLength);
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            return new AnimatorTransitionInfo { normalizedTime = _next == null ? 0f : _fade / _fadeTime };
        }

        public void SetTrigger(string name)
        {
            Set(name, AnimatorControllerParameterType.Trigger, true);
        }

        public void ResetTrigger(string name)
        {
            Set(name, AnimatorControllerParameterType.Trigger, false);
        }

        public void SetBool(string name, bool value)
        {
            Set(name, AnimatorControllerParameterType.Bool, value);
        }

        public void SetFloat(string name, float value)
        {
            Set(name, AnimatorControllerParameterType.Float, value);
        }

        public void SetInteger(string name, int value)
        {
            Set(name, AnimatorControllerParameterType.Int, value);
        }

        private void Set(string name, AnimatorControllerParameterType type, object value)
        {
            _parameters[name] = new AnimatorControllerParameter { name = name, type = type, _value = value };
        }

        private void Update()
        {
            float dt = Time.deltaTime * speed;
            _time += dt;
            if (_next != null)
            {
                _fade += dt;
                if (_fade >= _fadeTime)
                {
                    _state = _next;
                    _time = _fade;
                    _next = null;
                }
            }
        }
    }
}
