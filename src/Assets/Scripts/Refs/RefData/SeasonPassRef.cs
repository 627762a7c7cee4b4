/*
 * Season pass rows giving points and free and premium rewards per step. On load, the row count is
 * turned into a number of parts of five.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class SeasonPassData
{
    public int ID;  //通行证ID  1-50
    public int Points;  //通行证0积分 1为1积分
    public int FreeReward;  //免费奖励 1=钻石 2=魔法水 3=硬币
    public int Reward;  //高级奖励
    public string Tip;

}

public class RefSeasonPassList : BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>
{
    protected override string AssetPath
    {
        get { return "SeasonPass"; }
    }

    public SeasonPassData Get(int ID)
    {
        for (int i = 0; i < refList.Count; ++i)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }
        return null;
    }

    public int Part
    {
        get;
        private set;
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();
       // Example: 51 rows give 50 / 5 = 10 parts, and 53 rows give 10.4, rounded up to 11. An
       // empty table gives 0.
       Part = Mathf.CeilToInt((refList.Count - 1) / 5f);
    }
}
