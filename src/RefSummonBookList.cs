/*
 * Collects book rows parsed from a JSON array into refList. Each Add appends without checking for
 * repeats and lets deserialization errors reach the caller. InitLogout empties the list and resets
 * tempRef. RefSummonBook holds one row's ids, display text, purchase values, and reward and drop
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using Newtonsoft.Json;

public class RefSummonBookList : BaseRefDataSingleton<RefSummonBookList>
{
    public List<RefSummonBook> refList = new List<RefSummonBook>();
    RefSummonBook tempRef;

    public void InitLogout ()
    {
        this.refList.Clear();
        this.tempRef = null;
    }

    protected override string AssetPath
    {
        get
        {
            return "refSummonBook";
        }
    }

    protected override void Add(string dt)
    {
        RefSummonBook[] list = JsonConvert.DeserializeObject<RefSummonBook[]>(dt);
        this.refList.AddRange(list);
    }
}

[System.Serializable]
public class RefSummonBook{
    public int id;
    public int bookId;
    public string bookName;
    public string bookIcon;
    public string bookDesc;
    public int bookBuyType;
    public int bookBuyValue;
    public int bookIsBuy;
    public string bookReward;
    public string bookDrop;
}
