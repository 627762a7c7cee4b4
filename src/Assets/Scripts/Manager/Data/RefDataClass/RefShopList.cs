/*
 * Loads shop rows as RefNewShop and finds one by its string itemId. The RefShop lookup returns
 * null for every tag.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefShopList : BaseRefDataSingleton<RefShopList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "Shop_List"; } }

    public List<RefNewShop> refList = new List<RefNewShop>();

    /// <summary>
    /// Parse failures are swallowed and refList keeps its previous rows.
    /// </summary>
    protected override void Add(string dt)
    {
        try
        {
            RefNewShop[] list = JsonConvert.DeserializeObject<RefNewShop[]>(dt);
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }

    public RefShop GetRefShopByTagId(int _tagId)
    {
        return null;
    }

    public RefNewShop GetRefNewShopByItemId(string _id)
    {
        foreach (RefNewShop r in refList)
        {
            // itemId is a string, so == compares the text ordinally: "01" and "1" are different
            // ids, and a null _id matches only a row whose itemId is null.
            if (r.itemId == _id)
            {
                return r;
            }
        }
        return null;
    }
}
[System.Serializable]
public class RefShop
{
    public string itemId;//商店ID	
    public string displayName;//商店名称
    public string description;//商店描述
    public string eliteShopItemList;
    public string randomShopItemList;
    public string runeData;
}
	
[System.Serializable]
public class RefNewShop
{
    public string itemId;//商店ID	
    public string displayName;//商店名称
    public string description;//商店描述	
    public string free;
    public int count;
}
