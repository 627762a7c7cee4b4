/*
 * Platform checks on Unity's runtime platform; they are true only in Android or iOS player builds,
 * never in the editor.
 */
using UnityEngine;

public static class Android2Unity
{
    public static bool InAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    public static bool InIPhone
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer; }
    }
}
