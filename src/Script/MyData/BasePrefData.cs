/*
 * Base for data stored as JSON in PlayerPrefs under the concrete type's name. Instance loads
 * lazily, with "{}" giving default fields, and calls OnInit once; Save writes the object back.
 */
using UnityEngine;

public abstract class BasePrefData<T>
{
    private static T instance;

    protected static string Key { get; private set; }

    public static T Instance
    {
        get
        {
            if (string.IsNullOrEmpty(Key))
            {
                Key = typeof(T).Name;
            }

            if (instance == null)
            {
                instance = JsonUtility.FromJson<T>(PlayerPrefs.GetString(Key, "{}"));
                ((object)instance as BasePrefData<T>).OnInit();
            }

            return instance;
        }
    }

    public void Save()
    {
        PlayerPrefs.SetString(Key, JsonUtility.ToJson(this));
    }

    protected virtual void OnInit()
    {
    }
}
