/*
 * Serves the gift thrower table and mirrors its rows in refDict, keyed by UnlockLevel, each time
 * the table loads.
 */
using System.Collections.Generic;

public class RefGiftThrowerConfigList : BaseRefDataSingleton<RefGiftThrowerConfigList, GiftThrowerConfigData>
{
	protected override string AssetPath
	{
		get
		{
			return "GiftThrowerConfig";
		}
	}

	public GiftThrowerConfigData Get(int UnlockLevel)
	{
		int count = this.refList.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.refList[i].UnlockLevel == UnlockLevel)
			{
				return this.refList[i];
			}
		}
		return null;
	}

	protected override void OnLoaded()
	{
		this.refDict.Clear();
		for (int i = 0; i < this.refList.Count; i++)
		{
			// Dictionary.Add throws on a repeated UnlockLevel, so each row needs a unique one.
			this.refDict.Add(this.refList[i].UnlockLevel, this.refList[i]);
		}
	}

	public Dictionary<int, GiftThrowerConfigData> refDict = new Dictionary<int, GiftThrowerConfigData>();
}
