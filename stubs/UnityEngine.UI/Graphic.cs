// Stand-in for UnityEngine.UI graphics: Image, RawImage and Text hold what they show (sprite, texture, text, colour, fill) and draw nothing.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color _color = Color.white;
        private Material _material;

        public bool raycastTarget = true;

        public Color color
        {
            get { return _color; }
            set
            {
                _color = value;
                SetVerticesDirty();
            }
        }

        public virtual Material material
        {
            get { return _material; }
            set
            {
                _material = value;
                SetMaterialDirty();
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Rect GetPixelAdjustedRect()
        {
            return rectTransform.rect;
        }

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        protected virtual void OnFillVBO(List<UIVertex> vbo)
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite;

        public float fillAmount
        {
            get { return _fillAmount; }
            set { _fillAmount = Mathf.Clamp01(value); }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public bool resizeTextForBestFit;

        /// <summary>
        /// An estimate, not Unity's font measurement: a character counts as half the font size wide
        /// and a line as the font size tall; 25 characters at size 20 in width 100 give 3 lines, 60
        /// high.
        /// </summary>
        public float preferredHeight
        {
            get
            {
                float width = rectTransform.rect.width;
                int lines = 0;
                foreach (string line in text.Split('\n'))
                {
                    lines += width > 0f ? Mathf.Max(1, Mathf.CeilToInt(line.Length * fontSize * 0.5f / width)) : 1;
                }
                return lines * fontSize;
            }
        }
    }
}
