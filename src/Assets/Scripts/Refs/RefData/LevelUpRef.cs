/*
 * Level-up table rows, each giving the experience needed and the diamonds awarded. Get does a
 * linear lookup and returns null for an unknown Id.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class LevelUpData
{
    public int Id;
    public int LvlUpExp;  //升级所需要的经验
    public int  RewardDiamond;  //升级后给予的钻石数量
}

public class RefLevelUpList : BaseRefDataSingleton<RefLevelUpList, LevelUpData>
{
    protected override string AssetPath
    {
        get { return "LevelUp"; }
    }

    public LevelUpData Get(int Id)
    {
        for (int i = 0; i < refList.Count; ++i)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }
        return null;
    }
}
