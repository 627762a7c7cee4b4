/*
 * Holds equipment level rows of stats, gold and upgrade costs, looked up by exact Level.
 */
using UnityEngine;
using System;

[Serializable]
public class EquipLevelData
{
	public int Level;
	public int Attack;
	public int Speed;
	public int Hp;
	public int Defense;
	public int Gold;
	public int CostGD;
	public int CostMat;
}

public class RefEquipLevelList : BaseRefDataSingleton<RefEquipLevelList, EquipLevelData>
{
	protected override string AssetPath 
	{
		get
		{
			return "EquipLevel";
		}
	}
		
	public EquipLevelData Get(int Level)
	{
		for (int i = refList.Count, j = 0; j < i; j++)
		{
			if (refList[j].Level == Level)
			{
				return refList[j];
			}
		}
		
		return null;
	}

    /// <summary>
    /// Gives the same result as Get: the first row with that Level, or null.
    /// </summary>
    public EquipLevelData GetLevelData(int lvl)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (lvl == refList[i].Level)
            {
                return refList[i];
            }
        }
        return null;
    }
}
