/*
 * Holds one row of the equipment table and derives values from it: the type enum parsed from
 * TypeString, a localized name and description, the effect records listed in RandomEffect, a
 * freshly rolled stat set and the upgrade material id. GetNewValue uses GetRange to roll each
 * positive stat within about 20% of its base, and the JSON keys it writes are the ones
 * EquipInfo.GetLevelValue reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipData
{
	/// <summary>
	/// Parsed from TypeString on every access; Enum.Parse throws if the text names no EquipType
	/// member.
	/// </summary>
	public EquipType EquipType {
		get {
			return (EquipType)Enum.Parse(typeof(EquipType),this.TypeString);
		}
	}

	public int EquipTypeInt {
		get {
			return (int)Enum.Parse(typeof(EquipType),this.TypeString);
		}
	}

	public int Id;

	public string TypeString;

	public string ModeName;

	public string IconName;

	public int Quality;

	public int MaxLevel;

	public int UpgradeGD;

	public int UpgradeMat;

	public int SellGD;

	public int Price;

	public string Name;

	public string Desc;

	public string Name_zhTW;

	public string Desc_zhTW;

	public string Name_enUS;

	public string Desc_enUS;

	public string SkillId;

	public string FixedEffect;

	public string RandomEffect;

	public int Attack;

	public int Speed;

	public int Hp;

	public int Defense;

	public int Gold;

	public string Name_Local {
		get {
			string systemLanguage = GameDataManager.SystemLanguage;
			// Only Chinese and Chinese2 get Name; any other language, or a null one, falls back to
			// Name_enUS.
			if (systemLanguage != null && (systemLanguage == "Chinese" || systemLanguage == "Chinese2"))
			{
				return this.Name;
			}
			return this.Name_enUS;
		}
	}

	public string Desc_Local {
		get {
			string systemLanguage = GameDataManager.SystemLanguage;
			if (systemLanguage != null && (systemLanguage == "Chinese" || systemLanguage == "Chinese2"))
			{
				return this.Desc;
			}
			return this.Desc_enUS;
		}
	}

	private const float Ratio = 0.2f;

	/// <summary>
	/// Ids in RandomEffect are split on '|', and ids with no matching effect row are skipped.
	/// </summary>
	public List<EquipEffectData> GetEffects()
	{
		List<EquipEffectData> list = new List<EquipEffectData>();
		int[] array = this.RandomEffect.ToInts('|');
		for (int i = 0; i < array.Length; i++)
		{
			EquipEffectData equipEffectData = RefEquipEffectList.Instance.Get(array[i]);
			if (equipEffectData != null)
			{
				list.Add(equipEffectData);
			}
		}
		return list;
	}

	/// <summary>
	/// Writes both roll bounds, rounded up, into the caller's two-element array: 10 gives 8 and 12,
	/// and 7 gives 6 (from 5.6) and 9 (from 8.4).
	/// </summary>
	public void GetRange(int value,ref int[] range)
	{
		range[0] = Mathf.CeilToInt((float)value * 0.8f);
		range[1] = Mathf.CeilToInt((float)value * 1.2f);
	}

	public JsonValue GetNewValue()
	{
		int[] array = new int[2];
		JsonValue jsonValue = JsonValue.Object();
		// A stat of zero or below gets no key, so EquipInfo falls back to the table base for it.
		if (this.Attack > 0)
		{
			this.GetRange(this.Attack, ref array);
			jsonValue.Add("Attack", RandomTool.Range(array[0], array[1] + 1));
		}
		if (this.Hp > 0)
		{
			this.GetRange(this.Hp, ref array);
			jsonValue.Add("Hp", RandomTool.Range(array[0], array[1] + 1));
		}
		if (this.Speed > 0)
		{
			this.GetRange(this.Speed, ref array);
			jsonValue.Add("Speed", RandomTool.Range(array[0], array[1] + 1));
		}
		if (this.Gold > 0)
		{
			this.GetRange(this.Gold, ref array);
			jsonValue.Add("Gold", RandomTool.Range(array[0], array[1] + 1));
		}
		if (this.Defense > 0)
		{
			this.GetRange(this.Defense, ref array);
			jsonValue.Add("Defense", RandomTool.Range(array[0], array[1] + 1));
		}
		return jsonValue;
	}

	public int GetMaterialId()
	{
		// Weapon and SubWeapon share one material, and types not listed return 0.
		switch (this.EquipType)
		{
		case EquipType.Weapon:
		case EquipType.SubWeapon:
			return 3001;
		case EquipType.Armor:
			return 3002;
		case EquipType.Ring:
			return 3003;
		case EquipType.Necklace:
			return 3004;
		case EquipType.Bracelet:
			return 3005;
		default:
			return 0;
		}
	}
}
