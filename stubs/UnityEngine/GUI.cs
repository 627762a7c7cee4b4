// Stand-in for UnityEngine's immediate-mode GUI and Gizmos (the debug overlays): nothing is drawn and nothing is clicked, so a button reads false and a field keeps its value.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            return false;
        }

        public static string TextField(Rect position, string text)
        {
            return text;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            return value;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text, GUIStyle style)
        {
        }
    }

    [Serializable]
    public class GUIStyle
    {
        public int fontSize;
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
