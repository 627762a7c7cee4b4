/*
 * Init loads Resources/RefData/AssetPath as text, passes it to Add and then calls OnLoaded;
 * IsLoaded stays false until both return.
 */
using UnityEngine;

public abstract class RefBase
{
    public bool IsLoaded { get; private set; }

    protected abstract string AssetPath { get; }

    protected abstract void Add(string dt);

    protected virtual void OnLoaded()
    {
    }

    public void Init()
    {
        IsLoaded = false;
        Add(Resources.Load<TextAsset>("RefData/" + AssetPath).text);
        OnLoaded();
        IsLoaded = true;
    }
}
