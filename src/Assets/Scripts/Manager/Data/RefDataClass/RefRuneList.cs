/*
 * Loads rune rows and keeps all of them in refList. Each row is also sorted into one of four
 * category lists by runeType: 1 goes to element, 2 to buff, 3 to action and 4 to property. A row
 * with any other runeType appears only in refList. InitLogout clears all five lists together, so
 * the category lists and the full list stay in step across reloads.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefRuneList : BaseRefDataSingleton<RefRuneList>
{
    public void InitLogout()
    {
        refList.Clear();
        ElementDataList.Clear();
        ActionList.Clear();
        BuffRuneList.Clear();
        PropertyList.Clear();
    }

    protected override string AssetPath { get { return "Rune_List"; } }

    public List<RefRune> refList = new List<RefRune>();
    //主元素刻印列表
    public List<RefRune> ElementDataList = new List<RefRune>();
    //技能刻印列表
    public List<RefRune> ActionList = new List<RefRune>();
    //BUFF刻印
    public List<RefRune> BuffRuneList = new List<RefRune>();
    //属性刻印
    public List<RefRune> PropertyList = new List<RefRune>();

    protected override void Add(string dt)
    {
        try
        {
            var list = JsonConvert.DeserializeObject<RefRune[]>(dt);
            // The category lists are filled before refList.AddRange. Each row's category depends
            // on runeType alone, checked once per row.
            for (int i = 0, len = list.Length; i < len; i++)
            {
                RefRune ri = list[i];
                if (ri.runeType == 1)
                {
                    ElementDataList.Add(ri);
                }
                else if (ri.runeType == 2)
                {
                    // Value 2 goes to the buff list and 3 to the action list. This does not follow
                    // the order in which the lists are declared.
                    BuffRuneList.Add(ri);
                }
                else if (ri.runeType == 3)
                {
                    ActionList.Add(ri);
                }
                else if (ri.runeType == 4)
                {
                    PropertyList.Add(ri);
                }
            }
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }
    
    /// <summary>
    /// Returns the first row whose itemId equals _id, or null.
    /// </summary>
    public RefRune GetDataByID(int _id)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].itemId == _id)
            {
                return refList[i];
            }
        }
        return null;
    }
}

public class RefRune
{
    public int itemId;
    public string displayName;
    public string description;
    public string runeIcon;
    public int runeValue;
    public int runeType;
    public int baseRune;
    public int quality;
}
