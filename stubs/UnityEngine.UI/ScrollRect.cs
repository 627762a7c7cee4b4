// Stand-in for UnityEngine.UI.ScrollRect: holds its scroll position and moves its content by it within the viewport.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private Vector2 _position = new Vector2(0f, 1f);

        public RectTransform content;
        public RectTransform viewport;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();

        /// <summary>
        /// Content moves only when this is set; dragging, inertia and elasticity, which Unity's
        /// ScrollRect applies, do nothing here.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return _position; }
            set
            {
                if (_position == value)
                {
                    return;
                }
                _position = value;
                if (content != null)
                {
                    Rect view = (viewport != null ? viewport : (RectTransform)transform).rect;
                    Rect all = content.rect;
                    content.anchoredPosition = new Vector2(-value.x * Mathf.Max(0f, all.width - view.width), (1f - value.y) * Mathf.Max(0f, all.height - view.height));
                }
                onValueChanged.Invoke(value);
            }
        }

        public float verticalNormalizedPosition
        {
            get { return _position.y; }
            set { normalizedPosition = new Vector2(_position.x, value); }
        }
    }
}
