// Stand-in for UnityEngine.Animator: no clips here, so every state lasts one second; a cross-fade hands over after its duration of animator time (scaled by speed); parameters hold the values set. A model's prefab may save the states of its controller that an int parameter enters, with their clips' events: each is sent to the animator's object at its time into the state, unless the parameter has left the state before.
using System;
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
        internal AnimatorStateInfo(float length)
        {
            this.length = length;
        }

        public float length { get; }
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [Serializable]
        private class State
        {
            public string parameter;
            public int value;
            public ClipEvent[] events;
        }

        [Serializable]
        private class ClipEvent
        {
            public float time;
            public string functionName;
            public string stringParameter;
        }

        private const float StateLength = 1f;
        private readonly Dictionary<string, AnimatorControllerParameter> _parameters = new Dictionary<string, AnimatorControllerParameter>();
        [SerializeField] private State[] _states = new State[0];
        private State _state;
        private float _stateTime;
        private string _next;
        private float _fade;
        private float _fadeTime;

        public float speed = 1f;
        public bool applyRootMotion;
        public AnimatorCullingMode cullingMode;

        /// <summary>
        /// Unity lists the controller's declared parameters; this lists only those set so far, plus
        /// the int parameters that the saved states use.
        /// </summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                IEnumerable<AnimatorControllerParameter> saved = _states.Select(s => s.parameter).Distinct().Where(p => !_parameters.ContainsKey(p))
                    .Select(p => new AnimatorControllerParameter { name = p, type = AnimatorControllerParameterType.Int });
                return _parameters.Values.Concat(saved).ToArray();
            }
        }

        /// <summary>
        /// Ignores the state name and only cancels a cross-fade, whereas Unity jumps to the named
        /// state.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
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
            return new AnimatorStateInfo(StateLength);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return _next == null ? default(AnimatorStateInfo) : new AnimatorStateInfo(StateLength);
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            return new AnimatorTransitionInfo { normalizedTime = _next == null ? 0f : _fade / _fadeTime };
        }

        /// <summary>
        /// Nothing consumes the trigger here, so it stays set until ResetTrigger, whereas Unity
        /// clears it when a transition uses it.
        /// </summary>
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
            AnimatorControllerParameter old;
            if (!_parameters.TryGetValue(name, out old) || !value.Equals(old._value))
            {
                _state = Array.Find(_states, s => s.parameter == name && s.value == value);
                _stateTime = 0f;
            }
            Set(name, AnimatorControllerParameterType.Int, value);
        }

        private void Set(string name, AnimatorControllerParameterType type, object value)
        {
            _parameters[name] = new AnimatorControllerParameter { name = name, type = type, _value = value };
        }

        private void Update()
        {
            State state = _state;
            if (state != null)
            {
                float from = _stateTime;
                _stateTime += Time.deltaTime * speed;
                foreach (ClipEvent e in state.events)
                {
                    if (_state == state && e.time >= from && e.time < _stateTime)
                    {
                        // Always passes the string parameter; Unity picks the event's float, int,
                        // string or object parameter by the receiving method's signature.
                        gameObject.SendMessage(e.functionName, e.stringParameter);
                    }
                }
            }
            if (_next != null)
            {
                _fade += Time.deltaTime * speed;
                if (_fade >= _fadeTime)
                {
                    _next = null;
                }
            }
        }
    }
}
