/*
 * Loads the rune element table into refList, where each row pairs an itemId with a key string.
 * Parse failures are dropped and InitLogout empties the list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using System.Xml.Schema;

public class RefRuneElementList : BaseRefDataSingleton<RefRuneElementList>
{
	public void InitLogout()
	{
		refList.Clear();
	}
	
	protected override string AssetPath { get { return "RuneElement_List"; } }
	
	public List<RefRuneElement> refList = new List<RefRuneElement>();

	protected override void Add(string dt)
	{
		try
		{
			RefRuneElement[] list = JsonConvert.DeserializeObject<RefRuneElement[]>(dt);
			refList.AddRange(list);
		}
		catch (Exception){}
	}
}

[System.Serializable]
public class RefRuneElement
{
	public int itemId;
	public string key;//元素数据
}
