// Stand-in for UnityEngine.Resources, TextAsset, ScriptableObject and AsyncOperation: data files read from the build's Resources folder (copied from src/Assets/Resources), assets saved as "<path>.asset.json" naming their class in "m_Script", prefabs saved as "<path>.prefab.json" (a list of components, each naming its class in "m_Script" with its field values; "#n" refers to the prefab's n-th component), and blank placeholders for other prefabs and art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type type)
        {
            string key = path + ":" + type;
            Object asset;
            if (!_loaded.TryGetValue(key, out asset) || !asset)
            {
                asset = Find(path, type);
                if (asset != null)
                {
                    asset.name = Path.GetFileName(path);
                }
                _loaded[key] = asset;
            }
            return asset;
        }

        private static Object Find(string path, Type type)
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
            if (file != null && file.EndsWith(".prefab.json"))
            {
                GameObject prefab = new GameObject(Path.GetFileName(path), true);
                JArray parts = JArray.Parse(File.ReadAllText(file));
                List<Component> components = parts.Select(part => prefab.AddComponent(Script((string)part["m_Script"]))).ToList();
                for (int i = 0; i < parts.Count; i++)
                {
                    EngineHost.FillPlaceholder(components[i]);
                    foreach (JProperty field in ((JObject)parts[i]).Properties().Where(f => References(f.Value).Any()).ToList())
                    {
                        FieldInfo info = components[i].GetType().GetField(field.Name);
                        Component[] refs = References(field.Value).Select(r => components[int.Parse(r.Substring(1))]).ToArray();
                        Array array = Array.CreateInstance(info.FieldType.GetElementType() ?? info.FieldType, refs.Length);
                        Array.Copy(refs, array, refs.Length);
                        info.SetValue(components[i], info.FieldType.IsArray ? array : array.GetValue(0));
                        field.Remove();
                    }
                    JsonUtility.FromJsonOverwrite(parts[i].ToString(), components[i]);
                }
                return type == null || type == typeof(GameObject) ? prefab : (Object)prefab.GetComponent(type);
            }
            if (file != null && file.EndsWith(".asset.json"))
            {
                JObject json = JObject.Parse(File.ReadAllText(file));
                Type scriptType = type ?? Script((string)json["m_Script"]);
                ScriptableObject so = ScriptableObject.CreateInstance(scriptType);
                JsonUtility.FromJsonOverwrite(json.ToString(), so);
                return so;
            }
            if (type == typeof(TextAsset))
            {
                return file == null ? null : new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file));
            }
            // Also reached when no file exists, so a GameObject load never gives null here, unlike
            // Unity, which returns null for a missing asset.
            if (type == null || type == typeof(GameObject))
            {
                return new GameObject(Path.GetFileName(path), true);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return EngineHost.CreatePlaceholder(type, Path.GetFileName(path), true);
            }
            return (Object)Activator.CreateInstance(type, true);
        }

        private static IEnumerable<string> References(JToken value)
        {
            IEnumerable<JToken> items = value is JArray ? value.Children() : new[] { value };
            return items.All(v => v.Type == JTokenType.String && ((string)v).StartsWith("#")) ? items.Select(v => (string)v) : new string[0];
        }

        private static Type Script(string name)
        {
            return AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly).Assemblies.Select(a => a.GetType(name)).First(t => t != null);
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest { asset = Load<T>(path) };
            request.Complete();
            return request;
        }

        /// <summary>
        /// Unloads nothing: the operation is only marked done, and assets stay in the load cache.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }

    }

    public class TextAsset : Object
    {
        private readonly string _text;
        private readonly byte[] _bytes;

        public TextAsset() : this("", new byte[0])
        {
        }

        internal TextAsset(string text, byte[] bytes)
        {
            _text = text;
            _bytes = bytes;
        }

        public string text
        {
            get { return _text; }
        }

    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            // Only constructs the object, while Unity's CreateInstance also runs its Awake and
            // OnEnable.
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        /// <summary>
        /// A handler added after Complete is never called here, while Unity calls a handler added
        /// after completion at once; LoadAsync and UnloadUnusedAssets complete before they return,
        /// so handlers added to their operations never run.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            if (completed != null)
            {
                completed(this);
            }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
