// Stand-in for UnityEngine.Component and Behaviour: parts of a GameObject; a Behaviour can be enabled and receives the engine's messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal override string GetName()
        {
            return gameObject != null ? gameObject.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (gameObject != null)
            {
                gameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            Collect(transform, result, includeInactive);
            return result.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> result, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return;
            }
            result.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t._children)
            {
                Collect(child, result, includeInactive);
            }
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }

    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool _awoken;
        internal bool _started;
        internal bool _onEnableCalled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    EngineHost.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && !_destroyed && gameObject.activeInHierarchy; }
        }
    }
}
