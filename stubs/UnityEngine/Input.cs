// Stand-in for UnityEngine.Input: nothing is pressed unless the host or a test sets it (SetAxis, SetKey, SetMouseButton, mousePosition); a key reads "down" in the first frame after it was pressed.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        F = 102
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private static readonly Dictionary<KeyCode, int> _keys = new Dictionary<KeyCode, int>();
        private static readonly HashSet<int> _mouseButtons = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        public static void SetAxis(string axisName, float value)
        {
            _axes[axisName] = value;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (!down)
            {
                _keys.Remove(key);
            }
            else if (!_keys.ContainsKey(key))
            {
                _keys[key] = Time.frameCount + 1;
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                _mouseButtons.Add(button);
            }
            else
            {
                _mouseButtons.Remove(button);
            }
        }

        public static float GetAxis(string axisName)
        {
            float value;
            return _axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // A virtual button of the same name as an axis is held while the axis is off centre.
        public static bool GetButton(string buttonName)
        {
            return GetAxis(buttonName) != 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return _keys.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        public static bool GetMouseButton(int button)
        {
            return _mouseButtons.Contains(button);
        }
    }
}
