/*
 * Loads season pass stage rows and looks one up either by exact itemId or as the next checkpoint
 * stage after a given level.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


public class RefSeasonPassLvlList : BaseRefDataSingleton<RefSeasonPassLvlList>
{
    public void InitLogout()
    {
        refList.Clear();
    }

    protected override string AssetPath { get { return "SeasonPassLvl_List"; } }

    public List<RefSeasonPassLvl> refList = new List<RefSeasonPassLvl>();

    protected override void Add(string dt)
    {
        // A parse error is not caught and leaves Add by exception.
        RefSeasonPassLvl[] list = JsonConvert.DeserializeObject<RefSeasonPassLvl[]>(dt);
        refList.AddRange(list);
    }

    /// <summary>
    /// 通过赛季等级获得赛季通行证等级信息
    /// </summary>
    /// <param name="_lvl"></param>
    /// <returns></returns>
    public RefSeasonPassLvl GetSeasonPassLvlInfoByLvl(int _lvl)
    {
        // Exact itemId match, first loaded wins, null when absent.
        foreach (RefSeasonPassLvl r in refList)
        {
            if (r.itemId == _lvl)
            {
                return r;
            }
        }
        return null;
    }
    
    /// <summary>
    /// 通过赛季等级获得赛季通行证下一阶段信息
    /// </summary>
    /// <param name="_lvl"></param>
    /// <returns></returns>
    public RefSeasonPassLvl GetNextSeasonPassLvlInfoByLvl(int _lvl)
    {
        foreach (RefSeasonPassLvl r in refList)
        {
            // Scans in refList order and returns the first row whose itemId is above _lvl and
            // whose isNext is 1. Rows must be loaded in ascending itemId for that to be the
            // nearest checkpoint. With checkpoints at 10 and 20, _lvl 12 gives 20, and _lvl 20
            // looks past 20.
            if (r.itemId > _lvl && r.isNext == 1)
            {
                return r;
            }
        }
        return null;
    }
}
[System.Serializable]
public class RefSeasonPassLvl
{
    public int itemId;
    public string displayName;//名称
    public string description;//描述
    public int exp;//达成该阶段需要的充值
    public string rewards;//到该阶段获得奖励
    public int isNext;//是否阶段检查检查标识	
}
