/*
 * Keeps a list of candidate display names and picks one at random. Add stores the last parsed
 * batch in item as well as appending it to refList. Reset rebuilds refList from item alone, which
 * drops anything appended by earlier Add calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class RefRandomNameList : BaseRefDataSingleton<RefRandomNameList>
{
    private RefRandomName[] item;
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "RandomName_List"; } }

    public List<RefRandomName> refList = new List<RefRandomName>();

    protected override void Add(string dt)
    {
        try
        {
            item = JsonConvert.DeserializeObject<RefRandomName[]>(dt);
            refList.AddRange(item);
        }
        catch (Exception){}
    }
    public string GetRandomNameByRandomItemId()
    {
        // Random.Range with int arguments excludes the upper bound, so idx runs from 0 to Count -
        // 1.
        var idx = UnityEngine.Random.Range(0, refList.Count);
        var nameConfig = refList[idx];
        // A null row falls back to a five-character random string from CommonFunction.
        if (nameConfig != null)
        {
            return nameConfig.displayName;
        }
        else
        {
            return CommonFunction.GetRandomString(5);
        }
    }
    public void Reset()
    {
        refList.Clear();
        refList.AddRange(item);
    }
}

[System.Serializable]
public class RefRandomName
{
    public int itemId;
    public string displayName;
}
