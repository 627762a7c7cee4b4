/*
 * Loads title rows into refList and finds one by itemId with a linear scan, returning the first
 * match or null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


public class RefTitleList : BaseRefDataSingleton<RefTitleList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "Title_List"; } }

    public List<RefTitle> refList = new List<RefTitle>();

    protected override void Add(string dt)
    {
        // Add has no try/catch, so bad JSON throws to the caller. InitLogout must run before a
        // reload, or every row is appended a second time.
        RefTitle[] list = JsonConvert.DeserializeObject<RefTitle[]>(dt);
        refList.AddRange(list);
    }

    public RefTitle GetRefTitleByItemId(int _itemId)
    {
        foreach (RefTitle r in refList)
        {
            if (r.itemId == _itemId)
            {
                return r;
            }
        }
        return null;
    }
}
[Serializable]
public class RefTitle
{
   public int itemId;
   public string displayName;
   public string description;
   public int status;
}
