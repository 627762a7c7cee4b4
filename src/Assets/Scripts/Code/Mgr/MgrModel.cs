/*
 * Caches prefabs loaded from Resources in three separate dictionaries keyed by name: one for
 * root-level models, one for the "Motion/" folder and one for the "Hero_Weapon/" folder. Each Get
 * method returns a cached entry by calling the callback at once. On a miss it hands off to the
 * matching Start method, which loads the prefab, wraps it in a UiModelItem, caches it and calls
 * the callback in the same call. InitLogout empties all three caches, so later requests load
 * again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MgrModel : BaseMgrSingleton<MgrModel>
{
    /// <summary>
    /// Root-level cache, keyed by the name exactly as the caller passed it.
    /// </summary>
    Dictionary<string, UiModelItem> list = new Dictionary<string, UiModelItem>();

    Dictionary<string, UiModelItem> expressionList = new Dictionary<string, UiModelItem>();
    Dictionary<string, UiModelItem> armsList = new Dictionary<string, UiModelItem>();

    /// <summary>
    /// Only drops the manager's references, so UiModelItem objects that callers still hold stay
    /// usable.
    /// </summary>
    public void InitLogout()
    {
        list.Clear();
        expressionList.Clear();
        armsList.Clear();
    }

    /// <summary>
    /// On a miss, the callback may never run, because StartLoadObj skips it when the prefab is
    /// missing.
    /// </summary>
    public void GetModelObj(string Name, Action<UiModelItem> _callback)
    {
        if (list.ContainsKey(Name))
        {
            _callback.Invoke(list[Name]);
            return;
        }
        else
        {
            StartLoadObj(Name, _callback);
        }
    }

    public void GetExpressionModelObj(string Name, Action<UiModelItem> _callback)
    {
        if (expressionList.ContainsKey(Name))
        {
            _callback.Invoke(expressionList[Name]);
            return;
        }
        else
        {
            StartExpressionLoadObj(Name, _callback);
        }
    }

    public void GetArmsModelObj(string name, Action<UiModelItem> _callback)
    {
        if (armsList.ContainsKey(name))
        {
            _callback.Invoke(armsList[name]);
            return;
        }
        else
        {
            StartArmsLoadObj(name, _callback);
        }
    }

    /// <summary>
    /// If this is called directly for a name that is already cached, the cache keeps its first item
    /// but the callback gets a new wrapper.
    /// </summary>
    public void StartLoadObj(string Name, Action<UiModelItem> _callback)
    {
        // The name is used as-is as a Resources path, so "Hero01" loads a prefab at the root of a
        // Resources folder.
        GameObject goj = Resources.Load<GameObject>("" + Name);

        if (goj != null)
        {
            GameObject _item = goj;
            UiModelItem _camItem = new UiModelItem();
            _camItem.obj = _item;
            if (!list.ContainsKey(Name))
            {
                list.Add(Name, _camItem);
            }
            _callback.Invoke(_camItem);
        }
        else
        {
            // A missing prefab only logs a warning: nothing is cached and the callback is not
            // invoked.
            DebugGame.LogWarning("ModelUi/" + Name + " 没有obj预制  ");
        }
    }

    public void StartExpressionLoadObj(string Name, Action<UiModelItem> _callback)
    {
        // Expression entries come from the "Motion/" subfolder, so "Smile" loads "Motion/Smile".
        GameObject goj = Resources.Load<GameObject>("Motion/" + Name);

        if (goj != null)
        {
            GameObject _item = goj;
            UiModelItem _camItem = new UiModelItem();
            _camItem.obj = _item;
            if (!expressionList.ContainsKey(Name))
            {
                expressionList.Add(Name, _camItem);
            }
            _callback.Invoke(_camItem);
        }
        else
        {
            DebugGame.LogWarning("Motion/" + Name + " 没有obj预制  ");
        }
    }

    public void StartArmsLoadObj(string name, Action<UiModelItem> _callback)
    {
        // Weapon entries come from the "Hero_Weapon/" subfolder.
        GameObject goj = Resources.Load<GameObject>("Hero_Weapon/" + name);

        if (goj != null)
        {
            GameObject _item = goj;
            UiModelItem _camItem = new UiModelItem();
            _camItem.obj = _item;
            if (!armsList.ContainsKey(name))
            {
                armsList.Add(name, _camItem);
            }
            _callback.Invoke(_camItem);
        }
        else
        {
            DebugGame.LogWarning("Hero_Weapon/" + name + " 没有obj预制  ");
        }
    }
}
/// <summary>
/// obj holds the loaded prefab asset itself, not a scene instance; this manager never sets mono.
/// </summary>
public class UiModelItem
{
    public GameObject obj;
    public ModelMono mono;
}
