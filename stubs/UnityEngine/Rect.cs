// Stand-in for UnityEngine: Rect, a screen rectangle
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Vector2 size => new Vector2(width, height);
        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;
        public float yMax => y + height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }
}
