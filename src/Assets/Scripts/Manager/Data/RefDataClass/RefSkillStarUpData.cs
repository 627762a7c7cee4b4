/*
 * Loads skill star-up rows, whose level-up values are kept as raw strings, and finds a row by
 * itemId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

using System;
public class RefSkillStarUpDataList: BaseRefDataSingleton<RefSkillStarUpDataList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "SkillStarUp_List"; } }

    public List<RefSkillStarUp> refList = new List<RefSkillStarUp>();

    protected override void Add(string dt)
    {
        // Parse failures are swallowed and leave refList unchanged.
        try
        {
            RefSkillStarUp[] list = JsonConvert.DeserializeObject<RefSkillStarUp[]>(dt);
            refList.AddRange(list);
        }
        catch (System.Exception){}
    }

    public RefSkillStarUp GetDataByID(int id)
    {
        int length = refList.Count;
        for (int i = 0; i < length; i++)
        {
            // Matches itemId, not the Id field. The first match is returned, so when several star
            // levels share an itemId only the first one loaded is found.
            if(refList[i].itemId == id)
                return refList[i];
        }
        return null;
    }
}

[System.Serializable]
public class RefSkillStarUp
{
    public int Id;
    public int itemId;
    public int skillStarLevel;
    public string Des;
    public string levelUpValue;
    public string levelUpCDValue;
    public string levelUpScaleValue;
    public string levelUpDamage;
    public string LevelUpDistance;
    public string Thrust;
    public string levelUpDestroyTimeRate;
    public string levelUpCountValue;

}
