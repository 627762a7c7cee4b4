/*
 * Unity log wrappers that pass each message through Paint, which wraps it in a rich-text color tag
 * chosen from the DebugColor.
 */
using UnityEngine;

//带颜色的日志输出
public static class DebugGame
{
    public static void Log(object message, DebugColor color = DebugColor.Null)
    {
        Debug.Log(Paint(message, color));
    }

    public static void LogWarning(object message, DebugColor color = DebugColor.Null)
    {
        Debug.LogWarning(Paint(message, color));
    }

    public static void LogError(object message, DebugColor color = DebugColor.Null)
    {
        Debug.LogError(Paint(message, color));
    }

    private static string Paint(object message, DebugColor color)
    {
        switch (color)
        {
            case DebugColor.Null:
                // Adding an empty string turns a null message into an empty string instead of
                // throwing.
                return message + "";
            case DebugColor.Orange:
                return "<color=#FFA500>" + message + "</color>";
            case DebugColor.Custom_PurplePlus:
                return "<color=#C71585>" + message + "</color>";
            default:
                // The remaining colors use the lowercased enum name as the color, e.g. Red gives
                // <color=red>.
                return "<color=" + color.ToString().ToLower() + ">" + message + "</color>";
        }
    }
}
