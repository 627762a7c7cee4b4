/*
 * Holds endless-mode rows of HP totals and monster pool per level, fetched by exact Level with the
 * first match returned, or null.
 */
using UnityEngine;
using System;

[Serializable]
public class EndlessConfigData
{
	public int Level;
	public int TotalHp;
	public int MaxHp;
	public string MonsterPool;
}

public class RefEndlessConfigList : BaseRefDataSingleton<RefEndlessConfigList, EndlessConfigData>
{
	protected override string AssetPath 
	{
		get
		{
			return "EndlessConfig";
		}
	}
		
	public EndlessConfigData Get(int Level)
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
}
