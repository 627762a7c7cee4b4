/*
 * Model table rows with localized names and descriptions, shop prices and rewards. RefModelList
 * adds a linear Id lookup and a picker that returns a random model id near a rank level.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class ModelData
{
    public int Id;
    public string Name;
    public string English;
    public string Traditional;
    public string ModelName;
    public int WeaponId;
    public string DescriptionChinese;
    public string DescriptionEnglish;
    public string DescriptionChinese2;
    public string IconName;
    public string MoveSkillId;
    public int CurrencyCT;  //购买时，钻石的消耗
    public string CurrencyGD;  //购买成功时，金币的消耗
    public string CurrencyGDIncome;  //出售时，第一个金额的收益
    public string SecondGDIncome;  //出售时，第二个金额的收益
    public string LowLvlBuy; // 废弃1，不再用来控制是否等级限制购买
    public int    UnLockLvl; //玩家等级为多少级时解锁商品
    public float  FrequencyCount; //出现频率，在排序时会按出现频率从小到大排列
    public float  ProgParams;  //每一次商品出现时，该物品的概率
    public int    FreeModelId; //是否免费体验英雄
    public int    RewardCT;// 换雇佣兵时，给的奖励，钻石值
    public int    LvlUpExp;// 换雇佣兵时，给的奖励，经验值

    /// <summary>
    /// "Chinese" and "Chinese2" both give Name, and "English" gives English. Any other language
    /// falls back to Name.
    /// </summary>
    public string GetName()
    {
        string  name = "";
        if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
        {
            name = Name;
        }
        else if (GameDataManager.SystemLanguage == "English")
        {
            name = English;
        }
        else if (GameDataManager.SystemLanguage == "Chinese2")
        {
            name = Traditional;
        }
        else
        {
            name = Name;
        }
        return name;

    }

    /// <summary>
    /// Chinese, Chinese2 and unknown languages give DescriptionChinese, and English gives
    /// DescriptionEnglish.
    /// </summary>
    public string GetDesc()
    {
        string description = "";
        if (GameDataManager.SystemLanguage == "Chinese" || GameDataManager.SystemLanguage == "Chinese2")
        {
            description = DescriptionChinese;
        }
        else if (GameDataManager.SystemLanguage == "English")
        {
            description = DescriptionEnglish;
        }
        else if (GameDataManager.SystemLanguage == "Chinese2")
        {
            description = DescriptionChinese2;
        }
        else
        {
            description = DescriptionChinese;
        }
        return description;

    }
}

public class RefModelList : BaseRefDataSingleton<RefModelList, ModelData>
{
    protected override string AssetPath
    {
        get { return "Model"; }
    }

    public ModelData Get(int Id)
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

    /// <summary>
    /// For a rank below 16 the lower offset is 1 - rankLevel, so the smallest sum is 1. From rank
    /// 16 upward it is -15, e.g. rank 20 can go down to 5. The upper bound passed to Range is 6 for
    /// every rank.
    /// </summary>
    public int GetRandomModel(int rankLevel)
    {
        int minRandom = 1;
        if (rankLevel < 16)
        {
            minRandom = 1 - rankLevel;
        }
        else
        {
            minRandom = -15;
        }
        int modelId = rankLevel + RandomTool.Range(minRandom, 6);
        // The clamp treats ids as running from 1 to the row count. If the clamped id has no row,
        // the method returns 1.
        modelId = Mathf.Clamp(modelId, 1, refList.Count);
        var modelData = Get(modelId);
        if (modelData != null)
        {
            return modelData.Id;
        }
        else
        {
            return 1;
        }
    }
}
