/*
 * Reads a top-level JSON array with JsonUtility, which cannot parse bare arrays, by wrapping the
 * array in an object whose "array" field matches Wrapper<T>.
 */
using UnityEngine;

public class JsonHelper
{
    protected static string jsonBuilder;

    public static T[] getJsonArray<T>(string json, bool needAddHead = true)
    {
        if (needAddHead)
        {
            jsonBuilder = "{ \"array\": " + json + "}";
        }
        else
        {
            jsonBuilder = json;
        }

        return JsonUtility.FromJson<Wrapper<T>>(jsonBuilder).array;
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] array;
    }
}
