// Stand-in for UnityEngine's UI module: Canvas and CanvasGroup hold their settings; RectTransformUtility maps screen points onto a rectangle (an overlay canvas: screen pixels are world units).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
        public Camera worldCamera;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    /// <summary>
    /// Holds no fields in this stub, unlike Unity's UIVertex, which carries position, normal,
    /// tangent, colour and UV channels.
    /// </summary>
    public struct UIVertex
    {
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector3.zero;
            Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
            Vector3 normal = rect.rotation * Vector3.forward;
            float along = Vector3.Dot(ray.direction, normal);
            if (Mathf.Abs(along) < 1e-6f)
            {
                return false;
            }
            worldPoint = ray.origin + ray.direction * (Vector3.Dot(rect.position - ray.origin, normal) / along);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, null, out world))
            {
                return false;
            }
            Vector3 p = rect.InverseTransformPoint(world);
            Rect r = rect.rect;
            return p.x >= r.xMin && p.x <= r.xMax && p.y >= r.yMin && p.y <= r.yMax;
        }
    }
}
