// Stand-in for UnityEngine.GameObject: a named object of components in the transform hierarchy, active or not.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _dontDestroyOnLoad;
        internal bool _isAsset;
        internal string _scene;
        private readonly Transform _transform;

        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            _isAsset = isAsset;
            // Every object gets a RectTransform here, even one that is not UI, where a plain new
            // GameObject in Unity has a Transform.
            _transform = new RectTransform();
            _transform.gameObject = this;
            _components.Add(_transform);
            if (!isAsset)
            {
                EngineHost.Register(this);
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !_isAsset && _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            _activeSelf = value;
            if (before != activeInHierarchy)
            {
                EngineHost.ActivationChanged(this, !before);
            }
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in _transform.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.SetActive(state);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform) || componentType == typeof(RectTransform))
            {
                return _transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            _components.Add(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in _components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in _components)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (!c._destroyed && t.Name == type)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return _components.Where(c => !c._destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return _transform.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return _transform.GetComponentsInChildren<T>(includeInactive);
        }

        /// <summary>
        /// Any string is compared as given, where Unity reports an error for a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in _components.ToArray())
            {
                if (c is Behaviour && !c._destroyed)
                {
                    received |= EngineHost.SendMessageTo(c, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.activeInHierarchy && (go.name == name || (name.Contains("/") && go._transform.HierarchyPath().EndsWith(name.TrimStart('/')))))
                {
                    return go;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
