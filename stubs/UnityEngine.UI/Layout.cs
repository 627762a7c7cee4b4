// Stand-in for UnityEngine.UI layout and effects: a grid that places its children in cells when the layout is rebuilt; outline, shadow and raycaster components that only hold their enabled state.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing = Vector2.zero;

        /// <summary>
        /// Fills rows left to right from the top-left with no padding or alignment, and runs only
        /// when LayoutRebuilder calls it; Unity's grid also rebuilds itself whenever marked dirty.
        /// </summary>
        internal void Arrange()
        {
            RectTransform self = (RectTransform)transform;
            Rect r = self.rect;
            int columns = Mathf.Max(1, Mathf.FloorToInt((r.width + spacing.x) / (cellSize.x + spacing.x)));
            int i = 0;
            foreach (Transform t in self)
            {
                RectTransform child = t as RectTransform;
                if (child == null || !child.gameObject.activeSelf)
                {
                    continue;
                }
                child.anchorMin = child.anchorMax = new Vector2(0f, 1f);
                child.sizeDelta = cellSize;
                float x = r.xMin + (i % columns) * (cellSize.x + spacing.x) + child.pivot.x * cellSize.x;
                float y = r.yMax - (i / columns) * (cellSize.y + spacing.y) - (1f - child.pivot.y) * cellSize.y;
                child.anchoredPosition = new Vector2(x, y);
                i++;
            }
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (GridLayoutGroup grid in layoutRoot.GetComponentsInChildren<GridLayoutGroup>())
            {
                grid.Arrange();
            }
        }
    }

    public class Shadow : UIBehaviour
    {
    }

    public class Outline : Shadow
    {
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}
