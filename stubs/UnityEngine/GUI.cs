// Stand-in for UnityEngine's immediate-mode GUI and Gizmos (the debug overlays): nothing is drawn; a button or toggle reads pressed once a test or the start taps it by its text (GUI.Press), and a field keeps its value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static readonly HashSet<string> _pressed = new HashSet<string>();

        /// <summary>A tap on the button or toggle of this text, as a touch would give it: the next OnGUI pass that draws it answers it.</summary>
        public static void Press(string text)
        {
            _pressed.Add(text);
        }

        public static bool Button(Rect position, string text)
        {
            return _pressed.Remove(text);
        }

        public static string TextField(Rect position, string text)
        {
            return text;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            return _pressed.Remove(text) ? !value : value;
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
