/*
 * One row of the gift thrower table, looked up by unlock level, holding level and percent pairs.
 */
using System;

[Serializable]
public class GiftThrowerConfigData
{
	public int UnlockLevel;

	public int Gift1_Level;

	public int Gift1_Percent;

	public int Gift2_Level;

	public int Gift2_Percent;

	public int VideoGift1_Level;

	public int VideoGift1_Percent;

	public int VideoGift2_Level;

	public int VideoGift2_Percent;
}
