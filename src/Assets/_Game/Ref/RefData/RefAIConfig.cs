/*
 * Holds AI config rows of ID, Level, AIIds and Remark, found by ID through a linear scan, plus a
 * private working copy of the whole table.
 */
using System.Collections.Generic;

using UnityEngine;
using System;

[Serializable]
public class AIConfigData
{
	public int ID;
	public int Level;
	public string AIIds;
	public string Remark;
}

public class RefAIConfigList : BaseRefDataSingleton<RefAIConfigList, AIConfigData>
{
	protected override string AssetPath 
	{
		get
		{
			return "AIConfig";
		}
	}
		
	public AIConfigData Get(int ID)
	{
		for (int i = refList.Count, j = 0; j < i; j++)
		{
			if (refList[j].ID == ID)
			{
				return refList[j];
			}
		}
		
		return null;
	}


    List<AIConfigData> AIList=new List<AIConfigData>();
    /// <summary>
    /// Clears before copying, so repeated calls leave exactly one copy of every row.
    /// </summary>
    public void ResetAIConfig()
    {
        AIList.Clear();
        AIList.AddRange(refList);
    }

}
