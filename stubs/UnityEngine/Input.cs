// Stand-in for UnityEngine.Input: there is no keyboard, mouse or touch screen here, so nothing is pressed and the pointer rests at the screen's corner; the game is played through its UI's handlers.
namespace UnityEngine
{
    public enum KeyCode
    {
        F = 102
    }

    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        public static bool GetButton(string buttonName)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }
    }
}
