// Stand-in for UnityEngine's renderers, materials, shaders, textures, sprites and particle systems: they hold the values given to them and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material _shared;
        private Material _own;

        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;

        public Material sharedMaterial
        {
            get { return _shared; }
            set
            {
                _shared = value;
                _own = null;
            }
        }

        // This renderer's own copy of its material (a blank one when it has none), made on first use, as in Unity.
        public Material material
        {
            get
            {
                if (_own == null)
                {
                    _own = _shared != null ? new Material(_shared) : new Material((Shader)null);
                    _shared = _own;
                }
                return _own;
            }
            set { _shared = _own = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        // No trail points are kept, so there is nothing to clear.
        public void Clear()
        {
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Vector2 size;
    }

    public class TextMesh : Component
    {
    }

    public class ParticleSystem : Component
    {
        private float _startSizeMultiplier = 1f;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float startSizeMultiplier
            {
                get { return _system._startSizeMultiplier; }
                set { _system._startSizeMultiplier = value; }
            }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _values = new Dictionary<string, object>(source._values);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color value)
        {
            _values[name] = value;
        }

        // A colour never set reads white, the default of the shaders' _Color.
        public Color GetColor(string name)
        {
            object v;
            return _values.TryGetValue(name, out v) ? (Color)v : Color.white;
        }

        public void SetFloat(string name, float value)
        {
            _values[name] = value;
        }

        public void SetVector(string name, Vector4 value)
        {
            _values[name] = value;
        }
    }

    public sealed class Shader : Object
    {
        private Shader()
        {
        }

        /// <summary>
        /// Always returns a new shader, even for a name that no shader has, where Unity returns
        /// null.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Texture : Object
    {
        protected Texture()
        {
        }

        public FilterMode filterMode = FilterMode.Bilinear;

        public virtual int width { get; set; }

        public virtual int height { get; set; }
    }

    public enum FilterMode
    {
        Bilinear = 1
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTextureFormat format;
        public int antiAliasing = 1;
        public bool useMipMap;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }
    }

    public sealed class Sprite : Object
    {
        private Sprite()
        {
        }
    }
}
