/*
 * Keeps the medal rank level table in RefList, filled by Add from JSON and emptied by InitLogout,
 * and looks up a row by exact itemId.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;

public class RefMedalRankLevelList : BaseRefDataSingleton<RefMedalRankLevelList>
{
    public void InitLogout()
    {
        RefList.Clear();
    }

    protected override string AssetPath { get { return "MedalRankLevel_List"; } }

	public List<RefMedalRankLevel> RefList = new List<RefMedalRankLevel>();

    protected override void Add(string dt)
    {
        // A parse failure is swallowed, and so is the ArgumentNullException AddRange throws when
        // the text deserializes to null. In both cases RefList stays as it was.
        try{
            RefMedalRankLevel[] list = JsonConvert.DeserializeObject<RefMedalRankLevel[]>(dt);
            RefList.AddRange(list);
        }catch(Exception){}
    }
    
    public RefMedalRankLevel GetDtByLevel(int rank)
    {
        // A linear scan that returns the first row whose itemId equals rank, or null when none
        // does.
        for(int i = 0, lenth = RefList.Count; i < lenth; i++)
        {
            if (RefList[i].itemId == rank)
            return RefList[i];
        }
        return null;
    }
}

public class RefMedalRankLevel
{
    public int itemId;
    public string displayName;//等级名称
    public string description;//等级描述
    public int battlePassExp;
    public int exp;//达到该等级需要的经验
    public string rewards;//解锁时的奖励
}
