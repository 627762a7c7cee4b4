// Stand-in for the Unity player itself: the one frame loop (messages, coroutines, destruction, scene loads) that the start and the tests step, and copies of objects and editor-built placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Behaviour> _behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly List<Action> _endOfFrameActions = new List<Action>();
        private static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<string, int> _sceneIndexes = new Dictionary<string, int>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static readonly Assembly _stubs = typeof(EngineHost).Assembly;
        private static bool _inEndOfFrame;

        /// <summary>Exceptions thrown by scripts during messages and coroutines; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Declares a scene of the build: its index and what the host builds when it loads (the scene's root objects).</summary>
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            _sceneIndexes[name] = buildIndex;
            _sceneBuilders[name] = build;
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            Time.Advance();
            foreach (Behaviour b in _behaviours.ToArray())
            {
                if (b._awoken && !b._started && b.isActiveAndEnabled)
                {
                    b._started = true;
                    object result = Call(b, "Start");
                    if (result is IEnumerator routine && b is MonoBehaviour mb)
                    {
                        StartCoroutine(mb, routine, null);
                    }
                }
            }
            // FixedUpdate runs exactly once per Step here, followed by one physics step of the
            // fixed delta, whereas Unity runs it zero or more times a frame as fixed time accrues.
            Broadcast("FixedUpdate");
            Physics.Step(Time.fixedDeltaTime);
            ResumeCoroutines(c => c._waitingOn is WaitForFixedUpdate && c._yieldFrame < Time.frameCount);
            Broadcast("Update");
            ResumeCoroutines(IsReadyAfterUpdate);
            Broadcast("LateUpdate");
            // OnGUI is sent once per Step with no GUI event pass, while Unity calls it at least
            // twice a frame, for layout and repaint, and again for each input event.
            Broadcast("OnGUI");
            _inEndOfFrame = true;
            ResumeCoroutines(c => c._waitingOn is WaitForEndOfFrame && (c._yieldFrame < Time.frameCount || !c._yieldedAtEndOfFrame));
            _inEndOfFrame = false;
            foreach (Action action in _endOfFrameActions.ToArray())
            {
                _endOfFrameActions.Remove(action);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
            foreach (KeyValuePair<Object, float> entry in _destroyQueue.ToArray())
            {
                if (entry.Value <= Time.time)
                {
                    _destroyQueue.Remove(entry);
                    if (entry.Key)
                    {
                        DestroyNow(entry.Key);
                    }
                }
            }
            // Saved values are written out at the end of every Step here, while Unity writes them
            // only on an explicit Save and when the application quits.
            PlayerPrefs.Save();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>Quits the game as the player does: every live script gets OnApplicationQuit, and the saved values are written.</summary>
        public static void Quit()
        {
            // Only OnApplicationQuit is sent here, and the objects stay alive, while Unity then
            // tears the scene down, sending OnDisable and OnDestroy to its scripts.
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Runs frames until the condition holds or the frames run out; tells whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
            {
                Step();
            }
            return condition();
        }

        /// <summary>A GameObject with component T as a scene or prefab built in the editor would hold it: its serialized reference fields filled with blank child objects.</summary>
        public static T CreatePlaceholder<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return (T)CreatePlaceholder(typeof(T), name, false, parent, active);
        }

        /// <summary>Fills the serialized reference fields that are still empty, as CreatePlaceholder does, for a component the host set up by hand.</summary>
        public static void FillPlaceholder(Component c)
        {
            Fill(c, 0);
        }

        internal static Component CreatePlaceholder(Type type, string name, bool asset, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name, asset);
            go._activeSelf = false;
            go.transform.SetParent(parent, false);
            Component c = go.AddComponent(type);
            Fill(c, 0);
            if (asset)
            {
                go._activeSelf = true;
            }
            else
            {
                go.SetActive(active);
            }
            return c;
        }

        private static void Fill(Component c, int depth)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    Type ft = f.FieldType;
                    bool part = ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft);
                    if (!IsSerialized(f) || f.GetValue(c) != null || (t.Assembly == _stubs && !part))
                    {
                        continue;
                    }
                    if (ft == typeof(string))
                    {
                        f.SetValue(c, "");
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (part && !ft.IsAbstract)
                    {
                        if (depth < 4)
                        {
                            GameObject child = new GameObject(f.Name, c.gameObject._isAsset);
                            child.transform.SetParent(c.transform, false);
                            object value = child;
                            if (ft != typeof(GameObject))
                            {
                                Component component = child.AddComponent(ft);
                                Fill(component, depth + 1);
                                value = component;
                            }
                            f.SetValue(c, value);
                        }
                    }
                    else if (typeof(Object).IsAssignableFrom(ft) && !ft.IsAbstract && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        // A serialized field of a concrete Object type with a parameterless
                        // constructor gets a new instance named after the field here, where Unity
                        // would leave an unassigned reference null.
                        Object asset = (Object)Activator.CreateInstance(ft, true);
                        asset.name = f.Name;
                        f.SetValue(c, asset);
                    }
                    else if (ft.IsClass && ft.IsSerializable && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        internal static void Register(GameObject go)
        {
            go._scene = SceneManager.LoadingScene ?? SceneManager.GetActiveScene().name;
            _objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return _objects.Where(go => !go._destroyed).ToArray();
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type == typeof(GameObject))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go._components.ToArray())
                {
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && !c.gameObject._isAsset)
            {
                _behaviours.Add(b);
                if (c.gameObject.activeInHierarchy)
                {
                    Awake(b);
                    if (b.enabled)
                    {
                        Enable(b);
                    }
                }
            }
        }

        private static void Awake(Behaviour b)
        {
            if (!b._awoken)
            {
                b._awoken = true;
                Call(b, "Awake");
            }
        }

        private static void Enable(Behaviour b)
        {
            if (!b._onEnableCalled && !b._destroyed)
            {
                b._onEnableCalled = true;
                Call(b, "OnEnable");
            }
        }

        private static void Disable(Behaviour b)
        {
            if (b._onEnableCalled)
            {
                b._onEnableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go._isAsset)
            {
                return;
            }
            foreach (Component c in go._components.ToArray())
            {
                if (c is Behaviour b && !b._destroyed)
                {
                    if (nowActive)
                    {
                        Awake(b);
                        if (b.enabled && go.activeInHierarchy)
                        {
                            Enable(b);
                        }
                    }
                    else
                    {
                        Disable(b);
                        if (b is MonoBehaviour mb)
                        {
                            StopCoroutines(mb, x => true);
                        }
                    }
                }
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (child.gameObject._activeSelf && nowActive == go.activeInHierarchy)
                {
                    ActivationChanged(child.gameObject, nowActive);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject != null && b.gameObject.activeInHierarchy)
            {
                if (b.enabled)
                {
                    Awake(b);
                    Enable(b);
                }
                else
                {
                    Disable(b);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            // A plain Object, neither GameObject nor Component, destroyed with no delay is marked
            // destroyed at once here, while Unity defers every Destroy until after the frame's
            // update loop.
            if (t <= 0f && !(obj is GameObject) && !(obj is Component))
            {
                obj._destroyed = true;
                return;
            }
            _destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform._children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go._components.ToArray())
                {
                    if (!(c is Transform))
                    {
                        DestroyNow(c);
                    }
                }
                go.transform.SetParent(null, false);
                go.transform._destroyed = true;
                go._destroyed = true;
                _objects.Remove(go);
                return;
            }
            Component comp = obj as Component;
            // A Transform destroyed on its own is just marked destroyed here, while Unity refuses
            // to destroy a Transform, logs an error and keeps it.
            if (comp == null || comp is Transform)
            {
                obj._destroyed = true;
                return;
            }
            if (comp is Behaviour b)
            {
                Disable(b);
                if (b._awoken)
                {
                    Call(b, "OnDestroy");
                }
                if (b is MonoBehaviour mb)
                {
                    StopCoroutines(mb, x => true);
                }
                _behaviours.Remove(b);
            }
            comp.gameObject._components.Remove(comp);
            comp._destroyed = true;
        }

        internal static void AtEndOfFrame(Action action)
        {
            _endOfFrameActions.Add(action);
        }

        internal static int SceneIndex(string name)
        {
            int index;
            return _sceneIndexes.TryGetValue(name, out index) ? index : -1;
        }

        internal static void BuildScene(string name)
        {
            Action build;
            if (_sceneBuilders.TryGetValue(name, out build))
            {
                build();
            }
        }

        internal static void UnloadScene(string name)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (go.transform.parent == null && !go._dontDestroyOnLoad && (name == null || go._scene == name))
                {
                    DestroyNow(go);
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (Behaviour b in _behaviours.ToArray())
            {
                if (b._started && b.isActiveAndEnabled)
                {
                    Call(b, message);
                }
            }
        }

        internal static bool SendMessageTo(Component c, string message, object arg)
        {
            MethodInfo method = FindMethod(c.GetType(), message, 1) ?? FindMethod(c.GetType(), message, 0);
            if (method == null)
            {
                return false;
            }
            Invoke(c, method, method.GetParameters().Length == 0 ? null : new[] { arg });
            return true;
        }

        private static object Call(Component c, string message)
        {
            MethodInfo method = FindMethod(c.GetType(), message, 0);
            return method == null ? null : Invoke(c, method, null);
        }

        private static object Invoke(Component c, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (!_methods.TryGetValue(key, out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(InstanceFields).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                _methods[key] = found;
            }
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine c = new Coroutine { _owner = owner, _root = routine, _methodName = methodName };
            c._stack.Push(routine);
            _coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c._owner == owner && which(c))
                {
                    c._done = true;
                    _coroutines.Remove(c);
                }
            }
        }

        private static bool IsReadyAfterUpdate(Coroutine c)
        {
            object w = c._waitingOn;
            if (w is WaitForEndOfFrame || w is WaitForFixedUpdate)
            {
                return false;
            }
            if (w is Coroutine other)
            {
                return other._done;
            }
            if (w is AsyncOperation op)
            {
                return op.isDone;
            }
            if (w is WaitForSeconds)
            {
                return c._yieldFrame < Time.frameCount && Time.time >= c._resumeAt;
            }
            return c._yieldFrame < Time.frameCount;
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (!c._done && c._owner && ready(c))
                {
                    Advance(c);
                }
            }
            _coroutines.RemoveAll(c => c._done || !c._owner);
        }

        private static void Advance(Coroutine c)
        {
            while (c._stack.Count > 0 && !c._done)
            {
                IEnumerator top = c._stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    break;
                }
                if (!moved)
                {
                    c._stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c._stack.Push(nested);
                    continue;
                }
                c._waitingOn = y;
                c._yieldFrame = Time.frameCount;
                c._yieldedAtEndOfFrame = _inEndOfFrame;
                if (y is WaitForSeconds w)
                {
                    c._resumeAt = Time.time + w._seconds;
                }
                return;
            }
            c._done = true;
        }

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                // For an Object that is neither a GameObject nor a Component, every instance field
                // is copied, serialized or not, while Unity's Instantiate copies through
                // serialization, so fields it doesn't serialize start at their defaults.
                CopyFields(original, copy, new Dictionary<Object, Object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneObjects(source, map);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, map, false);
                }
            }
            Transform rt = root.transform;
            if (parent != null)
            {
                rt.SetParent(parent, worldStays);
            }
            if (position.HasValue)
            {
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            root.SetActive(source._activeSelf);
            return map[original];
        }

        private static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy._activeSelf = false;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            RectTransform sr = (RectTransform)st, cr = (RectTransform)ct;
            cr.anchorMin = sr.anchorMin;
            cr.anchorMax = sr.anchorMax;
            cr.sizeDelta = sr.sizeDelta;
            cr.pivot = sr.pivot;
            foreach (Component c in source._components)
            {
                if (!(c is Transform) && !c._destroyed)
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.gameObject = copy;
                    copy._components.Add(cc);
                    if (c is Behaviour b)
                    {
                        ((Behaviour)cc).enabled = b.enabled;
                    }
                    ComponentAdded(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in st._children)
            {
                GameObject childCopy = CloneObjects(child.gameObject, map);
                childCopy.transform.SetParent(ct, false);
                childCopy._activeSelf = child.gameObject._activeSelf;
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool all)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType)
            {
                bool stubType = all || t.Assembly == _stubs;
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    // Fields of stub types are all copied, serialized or not, whereas Unity copies
                    // a component's serialized state only.
                    if (f.IsStatic || (!stubType && !IsSerialized(f)))
                    {
                        continue;
                    }
                    object value;
                    if (TryCopyValue(f.GetValue(from), map, stubType, 0, out value))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        private static bool TryCopyValue(object v, Dictionary<Object, Object> map, bool stubOwner, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return true;
            }
            if (v is Object o)
            {
                Object mapped;
                result = map.TryGetValue(o, out mapped) ? mapped : o;
                return true;
            }
            Type type = v.GetType();
            if (v is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object item;
                    TryCopyValue(array.GetValue(i), map, stubOwner, depth + 1, out item);
                    copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)v)
                {
                    object item;
                    TryCopyValue(element, map, stubOwner, depth + 1, out item);
                    copy.Add(item);
                }
                result = copy;
                return true;
            }
            if (type.Assembly == _stubs && !type.IsSerializable)
            {
                result = Activator.CreateInstance(type, true);
                return true;
            }
            // Nested serializable class values are copied eight levels deep here (depth 0 to 7),
            // while Unity's serializer stops at ten levels.
            if (type.IsSerializable && depth < 8 && type.GetConstructor(Type.EmptyTypes) != null && !(v is Delegate))
            {
                result = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object item;
                    if (IsSerialized(f) && TryCopyValue(f.GetValue(v), map, stubOwner, depth + 1, out item))
                    {
                        f.SetValue(result, item);
                    }
                }
                return true;
            }
            return stubOwner;
        }
    }
}
