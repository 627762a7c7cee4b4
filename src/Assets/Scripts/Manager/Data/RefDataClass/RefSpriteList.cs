/*
 * Loads sprite rows into refList from JSON, appending on each Add and clearing on InitLogout.
 * There is no lookup method here, and a parse error is not caught.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


public class RefSpriteList : BaseRefDataSingleton<RefSpriteList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "refSpriteList"; } }

    public List<RefSprite> refList = new List<RefSprite>();

    protected override void Add(string dt)
    {
        RefSprite[] list = JsonConvert.DeserializeObject<RefSprite[]>(dt);
        refList.AddRange(list);

    }
}
[System.Serializable]
public class RefSprite
{
    public int Id;
    public int NameId;
    public int SpriteNum;
    public int GetCrystalNum;
    public string NewSpriteDescription;
    public string NameKeyValue;
    public string NameStr;
    public string RefSpriteName;
}
