/*
 * Holds drop rows filtered by type and player level and picks one by weighted random choice over
 * their Chance values. All three pickers rebuild a shared private pool and running total on each
 * call. Each resolves a row's zero Quality on first use and writes it back into the shared row, so
 * later calls by any picker see that stored quality. Random also keeps a chest pity counter in
 * PlayerPrefs that boosts high-quality weights.
 */
using System.Collections.Generic;

using UnityEngine;
using System;

[Serializable]
public class DropData
{
	public int Id;
	public int Type;
	public int Level;
	public int RewardId;
	public int Chance;
	public int Quality;
}

public class RefDropList : BaseRefDataSingleton<RefDropList, DropData>
{
	protected override string AssetPath 
	{
		get
		{
			return "Drop";
		}
	}
		
	public DropData Get(int Id)
	{
		for (int i = refList.Count, j = 0; j < i; j++)
		{
			if (refList[j].Id == Id)
			{
				return refList[j];
			}
		}
		
		return null;
	}	

    /// <summary>
    /// For type 2, rows with Quality above 2 have their weight scaled by 1 + 0.3 × ChestRatio;
    /// example: ChestRatio 2 gives 1.6, so Chance 10 weighs FloorToInt(16) = 16. Other types use a
    /// ratio of 1.
    /// </summary>
    public DropData Random(int type, int playerLevel)
    {
        if (type == 2)
        {
            ratio = PlayerPrefs.GetInt("ChestRatio", 0) * 0.3f + 1f;
        }
        else
        {
            ratio = 1f;
        }
        randomNumber = 0;
        rewardPool.Clear();

        foreach(DropData data in refList)
        {
            if (data.Level <= playerLevel && data.Type == type)
            {
                // Zero quality on a type 2 row takes the equipment's quality when its reward is
                // type 5 and the equipment exists, and becomes 1 for non-equipment rewards; rows
                // of other types keep quality 0.
                if(type == 2 && data.Quality == 0)
                {
                    RewardData rewardData = RefRewardList.Instance.Get(data.RewardId);
                    if(rewardData != null && rewardData.RewardType == 5)
                    {
                        EquipData equipData = RefEquipList.Instance.Get(ValueParseTool.ToInt(rewardData.RewardParam));
                        if(equipData != null)
                        {
                            //装备要通过武器表去查Equip表
                            data.Quality = equipData.Quality;
                        }
                    }
                    else
                    {
                        data.Quality = 1;
                    }
                }
                rewardPool.Add(data);
                // The loop below subtracts the same weight formula; the two must agree for the
                // roll to map onto the pool.
                randomNumber += data.Quality > 2 ? Mathf.FloorToInt(data.Chance * ratio) : data.Chance;
            }
        }

        // Random.Range with int bounds excludes the maximum. Example: weights 16 and 5 give a roll
        // of 0 to 20; a roll of 17 leaves 1 after the first row and −4 after the second, so the
        // second is chosen.
        randomNumber = UnityEngine.Random.Range(0, randomNumber);
        foreach (DropData data in rewardPool)
        {
            randomNumber -= data.Quality > 2 ? Mathf.FloorToInt(data.Chance * ratio) : data.Chance; ;
            if (randomNumber < 0)
            {
                if (type == 2)
                {
                    // A pick above quality 2 resets ChestRatio to 0; any other type 2 pick raises
                    // it by one, increasing the next chest's boost.
                    if (data.Quality > 2)
                    {
                        //出SSR 清空宝箱概率
                        PlayerPrefs.SetInt("ChestRatio", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("ChestRatio", PlayerPrefs.GetInt("ChestRatio", 0) + 1);
                    }
                }
                return data;
            }
        }
        // Reached when no subtraction goes negative, such as when every pooled weight is 0; the
        // first pooled row is returned.
        return rewardPool[0] ;
    }

    /// <summary>
    /// 有保底的随机shi
    /// </summary>
    /// <param name="type"></param>
    /// <param name="playerLevel"></param>
    /// <returns></returns>
    public DropData RandomWithGuarant(int type, int playerLevel, int minQuality=0)
    {        
        // Same weighted pick without the pity ratio, limited to rows whose quality is at least
        // minQuality, with 0 or less keeping every row. Zero quality is resolved for any type
        // here, and non-equipment rewards get 4 instead of Random's 1, so whichever picker touches
        // a row first fixes its stored quality. Returns null on an empty pool.
        rewardPool.Clear();
        randomNumber = 0;

        foreach (DropData data in refList)
        {
            if (data.Level <= playerLevel && data.Type == type)
            {
                if (data.Quality == 0)
                {
                    RewardData rewardData = RefRewardList.Instance.Get(data.RewardId);
                    if (rewardData != null && rewardData.RewardType == 5)
                    {
                        EquipData equipData = RefEquipList.Instance.Get(ValueParseTool.ToInt(rewardData.RewardParam));
                        if (equipData != null)
                        {
                            //装备要通过武器表去查Equip表
                            data.Quality = equipData.Quality;
                        }
                    }
                    else
                    {
                        data.Quality = 4;
                    }
                }
                if (minQuality<=0||data.Quality >= minQuality)
                {
                    rewardPool.Add(data);
                    randomNumber += data.Chance;
                }
            }
        }

        randomNumber = UnityEngine.Random.Range(0, randomNumber);
        foreach (DropData data in rewardPool)
        {
            randomNumber -= data.Chance;
            if (randomNumber < 0)
            {
                return data;
            }
        }
        return rewardPool.Count > 0 ? rewardPool[0] : null;
    }

    /// <summary>
    /// Draws only among rows whose resolved quality equals quality exactly; a zero-quality
    /// non-equipment row stays 0 here, so it is drawn only when quality is 0. Returns null when
    /// nothing matches.
    /// </summary>
    public DropData RandomByQuality(int type, int playerLevel, int quality)
    {
        rewardPool.Clear();
        randomNumber = 0;

        foreach (DropData data in refList)
        {
            if (data.Level <= playerLevel && data.Type == type)
            {
                if (data.Quality == 0)
                {
                    RewardData rewardData = RefRewardList.Instance.Get(data.RewardId);
                    if (rewardData != null && rewardData.RewardType == 5)
                    {
                        EquipData equipData = RefEquipList.Instance.Get(ValueParseTool.ToInt(rewardData.RewardParam));
                        if (equipData != null)
                        {
                            //装备要通过武器表去查Equip表
                            data.Quality = equipData.Quality;
                        }
                    }
                }
                if (data.Quality == quality)
                {
                    rewardPool.Add(data);
                    randomNumber += data.Chance;
                }
            }
        }

        randomNumber = UnityEngine.Random.Range(0, randomNumber);
        foreach (DropData data in rewardPool)
        {
            randomNumber -= data.Chance;
            if (randomNumber < 0)
            {
                return data;
            }
        }
        return rewardPool.Count > 0 ? rewardPool[0] : null;
    }

    /// <summary>
    /// Scratch state for the pickers; pool and running total are reset at the start of each call,
    /// and ratio is read only by Random.
    /// </summary>
    private List<DropData> rewardPool = new List<DropData>();
    private int randomNumber;
    private float ratio = 1f;
}
