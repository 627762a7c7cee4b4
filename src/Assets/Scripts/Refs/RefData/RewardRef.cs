/*
 * Reward rows whose RewardType decides how RewardParam is read, such as an entry id, diamond
 * amount or hero id. Get does a linear lookup by ID and returns null if nothing matches.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class RewardData
{
    public int ID;  
    public int RewardType; //0：空   1：词条   2：模式   3：钻石   4：能量   5：英雄
    public string RewardParam;  //分别对应类别 植条id  模式id 钻石数量  能量，英雄id
    public int Name;
    public string Icon;
    public string Remark;
}

public class RefRewardList : BaseRefDataSingleton<RefRewardList, RewardData>
{
    protected override string AssetPath
    {
        get { return "Reward"; }
    }

    public RewardData Get(int ID)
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
}
