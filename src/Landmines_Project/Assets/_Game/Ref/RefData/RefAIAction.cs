/*
 * Defines the AI action row and a table keyed by Id that returns the first matching row, or null.
 */
using UnityEngine;
using System;

[Serializable]
public class AIActionData
{
	public int Id;
	public string Name;
	public int Priority;
	public int Conditional1;
	public string Con1Param;
	public int Conditional2;
	public string Con2Param;
	public int Probability;
	public int ActionType;
	public string ActionParam1;
	public int InterruptType;
	public string IinterruptParam;
	public int InterruptActionType;
	public string Notes;
}

public class RefAIActionList : BaseRefDataSingleton<RefAIActionList, AIActionData>
{
	protected override string AssetPath 
	{
		get
		{
			return "AIAction";
		}
	}
		
	public AIActionData Get(int Id)
	{
		// The count is read once into i before scanning; the first row with a matching Id wins, so
		// a later duplicate Id is never returned.
		for (int i = refList.Count, j = 0; j < i; j++)
		{
			if (refList[j].Id == Id)
			{
				return refList[j];
			}
		}
		
		return null;
	}
}
