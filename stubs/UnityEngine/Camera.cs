// Stand-in for UnityEngine.Camera: holds its settings and maps world points to the viewport and screen (or its target texture) and back by a plain perspective or orthographic projection from its transform; draws nothing.
namespace UnityEngine
{
    public enum CameraClearFlags
    {
        SolidColor = 2
    }

    public sealed class Camera : Behaviour
    {
        public CameraClearFlags clearFlags;
        public Color backgroundColor;
        public int cullingMask = -1;
        public float farClipPlane = 1000f;
        public float nearClipPlane = 0.3f;
        public float depth;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        // The first enabled camera tagged MainCamera, else the first enabled one that draws to the screen.
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (c.enabled && c.targetTexture == null && any == null)
                    {
                        any = c;
                    }
                }
                return any;
            }
        }

        private float Width
        {
            get { return targetTexture != null ? targetTexture.width : Screen.width; }
        }

        private float Height
        {
            get { return targetTexture != null ? targetTexture.height : Screen.height; }
        }

        // Half the height of the view at the depth (in the camera's space, looking along +z).
        private float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(l.z), w = h * Width / Height;
            return new Vector3((l.x / w + 1f) * 0.5f, (l.y / h + 1f) * 0.5f, l.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Width, v.y * Height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z), w = h * Width / Height;
            return transform.position + transform.rotation * new Vector3((position.x * 2f - 1f) * w, (position.y * 2f - 1f) * h, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Width, position.y / Height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 start = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            return new Ray(start, orthographic ? transform.forward : start - transform.position);
        }

        // Projection times view, as Unity builds it (clip space: -w..w on each axis is in view).
        public Matrix4x4 cullingMatrix
        {
            get
            {
                Vector3 pos = transform.position, right = transform.right, up = transform.up, forward = transform.forward;
                float n = nearClipPlane, f = farClipPlane, aspect = Width / Height;
                float sy = orthographic ? 1f / orthographicSize : 1f / HalfHeight(1f), sx = sy / aspect;
                Matrix4x4 m = new Matrix4x4
                {
                    m00 = sx * right.x, m01 = sx * right.y, m02 = sx * right.z, m03 = -sx * Vector3.Dot(right, pos),
                    m10 = sy * up.x, m11 = sy * up.y, m12 = sy * up.z, m13 = -sy * Vector3.Dot(up, pos)
                };
                // z in clip space from the depth d along forward: a*d + b; w is d (perspective) or 1 (orthographic).
                float a = orthographic ? 2f / (f - n) : (f + n) / (f - n);
                float b = orthographic ? -(f + n) / (f - n) : -2f * f * n / (f - n);
                m.m20 = a * forward.x;
                m.m21 = a * forward.y;
                m.m22 = a * forward.z;
                m.m23 = -a * Vector3.Dot(forward, pos) + b;
                if (orthographic)
                {
                    m.m33 = 1f;
                }
                else
                {
                    m.m30 = forward.x;
                    m.m31 = forward.y;
                    m.m32 = forward.z;
                    m.m33 = -Vector3.Dot(forward, pos);
                }
                return m;
            }
        }
    }
}
