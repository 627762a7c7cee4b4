/*
 * Wraps one owned piece of equipment, built from a JSON record: an instance id, its level, its
 * table row and its effect ids. The stat properties take a base value, either the rolled one kept
 * in Value or the table one, and scale it by the percent bonus of the current level row, which
 * LevelData fetches and caches. Upgrade costs scale the same way from the table, and
 * CheckUpgradable, GetResolveMatsNum and GetAttrStr build on these figures. RefreshSortNum and
 * CompareTo give orderings for lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class EquipInfo
{
	public string Id;

	public int Lvl;

	public EquipData Data;

	public int sortNum;

	public List<int> Effects;

	private EquipLevelData lvlData = new EquipLevelData();

	public EquipInfo(JsonValue json, EquipData data = null)
	{
		this.Id = json.Get("Id").GetString();
		this.Lvl = json.Get("EquipLvl").GetInt();
		// A caller that already holds the row can pass it and skip the linear table lookup.
		this.Data = ((data != null) ? data : RefEquipList.Instance.Get(json.Get("EquipId").GetInt()));
		this.Effects = new List<int>();
		if (!json.Get("Effect").IsNull())
		{
			this.Effects.AddRange(json.Get("Effect").GetString().ToInts('|'));
		}
		if (this.Data != null && !string.IsNullOrEmpty(this.Data.FixedEffect))
		{
			// The fixed effect goes ahead of the ids stored with the item, so GetEffectDesc lists
			// it first.
			this.Effects.Insert(0, this.Data.FixedEffect.ToInt());
		}
		// Value stays null unless the record holds a JSON object, and in that case every stat uses
		// the table base.
		if (!json.Get("Value").IsNull() && json.Get("Value").IsObject())
		{
			this.Value = json.Get("Value");
		}
	}

	public int Attack
	{
		get
		{
			return this.GetLevelValue(this.Data.Attack, this.LevelData.Attack, "Attack");
		}
	}

	public int Speed
	{
		get
		{
			return this.GetLevelValue(this.Data.Speed, this.LevelData.Speed, "Speed");
		}
	}

	public int Hp
	{
		get
		{
			return this.GetLevelValue(this.Data.Hp, this.LevelData.Hp, "Hp");
		}
	}

	public int Gold
	{
		get
		{
			return this.GetLevelValue(this.Data.Gold, this.LevelData.Gold, "Gold");
		}
	}

	public int Defense
	{
		get
		{
			return this.GetLevelValue(this.Data.Defense, this.LevelData.Defense, "Defense");
		}
	}

	public JsonValue Value { get; private set; }

	public int CostGD
	{
		get
		{
			// Floored: an UpgradeGD of 33 with a level CostGD of 10 gives floor(36.3) = 36.
			return Mathf.FloorToInt((float)this.Data.UpgradeGD * (1f + (float)this.LevelData.CostGD * 0.01f));
		}
	}

	public int UpgradeMat
	{
		get
		{
			return Mathf.FloorToInt((float)this.Data.UpgradeMat * (1f + (float)this.LevelData.CostMat * 0.01f));
		}
	}

	public bool CanUpgrade { get; private set; }

	public EquipLevelData LevelData
	{
		get
		{
			// Refetches only when the level changes, so repeated stat reads at one level reuse one
			// row.
			if (this.lvlData.Level != this.Lvl)
			{
				this.lvlData = RefEquipLevelList.Instance.GetLevelData(this.Lvl);
			}
			return this.lvlData;
		}
	}

	public void RefreshSortNum(int _sortType)
	{
		// Sort type 1 gives higher quality a lower number, then a higher id and level lower still:
		// quality 3, id 1001 and level 2 give -301003. Any other type weights EquipTypeInt by
		// 1000000, quality by 1000 and id by 10, then adds the level.
		if (_sortType == 1)
		{
			this.sortNum = this.Data.Quality * -100000 - this.Data.Id - this.Lvl;
			return;
		}
		this.sortNum = this.Data.EquipTypeInt * 1000000 + this.Data.Id * 10 + this.Data.Quality * 1000 + this.Lvl;
	}

	public bool CanCombine(EquipInfo other)
	{
		// Only items below quality 5 that share the same table id qualify.
		return this.Data.Quality < 5 && this.Data.Id == other.Data.Id;
	}

	public string GetEffectDesc()
	{
		string text = string.Empty;
		if (this.Effects != null)
		{
			foreach (int key in this.Effects)
			{
				EquipEffectData equipEffectData = RefEquipEffectList.Instance.Get(key);
				if (equipEffectData != null)
				{
					text = text + equipEffectData.GetDesc() + "\n";
				}
			}
		}
		return text;
	}

	public List<EquipEffectData> GetEffectData()
	{
		List<EquipEffectData> list = new List<EquipEffectData>();
		if (this.Effects != null)
		{
			foreach (int key in this.Effects)
			{
				EquipEffectData equipEffectData = RefEquipEffectList.Instance.Get(key);
				if (equipEffectData != null)
				{
					list.Add(equipEffectData);
				}
			}
		}
		// Orders by effect Type, highest first.
		list.Sort((EquipEffectData a, EquipEffectData b) => b.Type.CompareTo(a.Type));
		return list;
	}

	private const string strAttrFormat = "(<color=#35FFABFF>↑+{0}</color>)";

	private StringBuilder strAttr;

	public string GetAttrStr()
	{
		// Rebuilt on every call, so the returned text never carries lines from an earlier call.
		this.strAttr = new StringBuilder();
		int[] array = new int[2];
		// Null at or above MaxLevel, which drops the next-level gain from every line.
		EquipLevelData equipLevelData = (this.Lvl >= this.Data.MaxLevel) ? null : RefEquipLevelList.Instance.GetLevelData(this.Lvl + 1);
		// A stat appears only when its table base is positive; Hp, Speed, Gold and Defense repeat
		// this block with their own text ids.
		if (this.Data.Attack > 0)
		{
			this.Data.GetRange(this.Data.Attack, ref array);
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(1301, new object[]
			{
				this.Attack
			}));
			if (equipLevelData != null)
			{
				// The gain from one more level is the value at the next level's percent minus the
				// value at the current one.
				this.strAttr.Append(string.Format("(<color=#35FFABFF>↑+{0}</color>)", this.GetLevelValue(this.Data.Attack, equipLevelData.Attack, "Attack") - this.GetLevelValue(this.Data.Attack, this.LevelData.Attack, "Attack")));
			}
			this.strAttr.Append(" ");
			// The shown range shifts the table's bounds by how far the current value sits from the
			// table base: a base Attack of 10 gives bounds 8 and 12, so a current 15 shows 13 to
			// 17.
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(2096, new object[]
			{
				this.Attack - (this.Data.Attack - array[0]),
				this.Attack + (array[1] - this.Data.Attack)
			}));
			this.strAttr.Append("\n");
		}
		if (this.Data.Hp > 0)
		{
			this.Data.GetRange(this.Data.Hp, ref array);
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(1302, new object[]
			{
				this.Hp
			}));
			if (equipLevelData != null)
			{
				this.strAttr.Append(string.Format("(<color=#35FFABFF>↑+{0}</color>)", this.GetLevelValue(this.Data.Hp, equipLevelData.Hp, "Hp") - this.GetLevelValue(this.Data.Hp, this.LevelData.Hp, "Hp")));
			}
			this.strAttr.Append(" ");
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(2096, new object[]
			{
				this.Hp - (this.Data.Hp - array[0]),
				this.Hp + (array[1] - this.Data.Hp)
			}));
			this.strAttr.Append("\n");
		}
		if (this.Data.Speed > 0)
		{
			this.Data.GetRange(this.Data.Speed, ref array);
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(1303, new object[]
			{
				this.Speed
			}));
			if (equipLevelData != null)
			{
				this.strAttr.Append(string.Format("(<color=#35FFABFF>↑+{0}</color>)", this.GetLevelValue(this.Data.Speed, equipLevelData.Speed, "Speed") - this.GetLevelValue(this.Data.Speed, this.LevelData.Speed, "Speed")));
			}
			this.strAttr.Append(" ");
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(2096, new object[]
			{
				this.Speed - (this.Data.Speed - array[0]),
				this.Speed + (array[1] - this.Data.Speed)
			}));
			this.strAttr.Append("\n");
		}
		if (this.Data.Gold > 0)
		{
			this.Data.GetRange(this.Data.Gold, ref array);
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(1304, new object[]
			{
				this.Gold
			}));
			if (equipLevelData != null)
			{
				this.strAttr.Append(string.Format("(<color=#35FFABFF>↑+{0}</color>)", this.GetLevelValue(this.Data.Gold, equipLevelData.Gold, "Gold") - this.GetLevelValue(this.Data.Gold, this.LevelData.Gold, "Gold")));
			}
			this.strAttr.Append(" ");
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(2096, new object[]
			{
				this.Gold - (this.Data.Gold - array[0]),
				this.Gold + (array[1] - this.Data.Gold)
			}));
			this.strAttr.Append("\n");
		}
		if (this.Data.Defense > 0)
		{
			this.Data.GetRange(this.Data.Defense, ref array);
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(1305, new object[]
			{
				this.Defense
			}));
			if (equipLevelData != null)
			{
				this.strAttr.Append(string.Format("(<color=#35FFABFF>↑+{0}</color>)", this.GetLevelValue(this.Data.Defense, equipLevelData.Defense, "Defense") - this.GetLevelValue(this.Data.Defense, this.LevelData.Defense, "Defense")));
			}
			this.strAttr.Append(" ");
			this.strAttr.Append(RefLanguageList.Instance.GetNewLanguage(2096, new object[]
			{
				this.Defense - (this.Data.Defense - array[0]),
				this.Defense + (array[1] - this.Data.Defense)
			}));
			this.strAttr.Append("\n");
		}
		return this.strAttr.ToString();
	}

	private int GetLevelValue(int _value, int _lvValue, string key)
	{
		if (this.Value != null && this.Value.HasKey(key))
		{
			_value = this.Value.Get(key).GetInt();
		}
		// A stored rolled value replaces the table base before the level percent applies, and the
		// result is rounded up: a base of 80 with a level value of 25 gives 100.
		return Mathf.CeilToInt((float)_value * (1f + (float)_lvValue * 0.01f));
	}

	public void GetResolveMatsNum(ref int gold, ref int mat, bool resolve = true)
	{
		// Adds the cost of each upgrade already made, for levels 1 to Lvl-1, to whatever the
		// caller passed in, so a plain total needs both to start at zero.
		for (int i = 1; i < this.Lvl; i++)
		{
			EquipLevelData levelData = RefEquipLevelList.Instance.GetLevelData(i);
			gold += Mathf.FloorToInt((float)this.Data.UpgradeGD * (1f + (float)levelData.CostGD * 0.01f));
			mat += Mathf.FloorToInt((float)this.Data.UpgradeMat * (1f + (float)levelData.CostMat * 0.01f));
		}
		// Resolving also counts the base cost once more, then halves both totals with
		// Mathf.RoundToInt, which rounds halves to even: a gold total of 33 becomes 16.
		if (resolve)
		{
			gold += this.Data.UpgradeGD;
			mat += this.Data.UpgradeMat;
			gold = Mathf.RoundToInt((float)gold * 0.5f);
			mat = Mathf.RoundToInt((float)mat * 0.5f);
		}
	}

	public int CompareTo(EquipInfo next, int type = 1)
	{
		if (type == 2)
		{
			// Type 2 groups by equipment type first, except that two types that both contain
			// Weapon count as one group. Inside a group, and for any other type, higher quality
			// comes first, then higher level, and a lower table id breaks ties.
			bool flag = this.Data.TypeString != next.Data.TypeString;
			if (flag)
			{
				bool flag2 = !this.Data.TypeString.Contains("Weapon") || !next.Data.TypeString.Contains("Weapon");
				if (flag2)
				{
					return this.Data.EquipTypeInt.CompareTo(next.Data.EquipTypeInt);
				}
			}
			bool flag3 = this.Data.Quality != next.Data.Quality;
			if (flag3)
			{
				return -this.Data.Quality.CompareTo(next.Data.Quality);
			}
			bool flag4 = this.Lvl != next.Lvl;
			if (flag4)
			{
				return -this.Lvl.CompareTo(next.Lvl);
			}
			return this.Data.Id.CompareTo(next.Data.Id);
		}
		else
		{
			bool flag5 = this.Data.Quality != next.Data.Quality;
			if (flag5)
			{
				return -this.Data.Quality.CompareTo(next.Data.Quality);
			}
			bool flag6 = this.Lvl != next.Lvl;
			if (flag6)
			{
				return -this.Lvl.CompareTo(next.Lvl);
			}
			return this.Data.Id.CompareTo(next.Data.Id);
		}
	}

	public void CheckUpgradable()
	{
		// Reset first, so any failed check below leaves it false.
		this.CanUpgrade = false;
		bool flag = this.Lvl < this.Data.MaxLevel;
		if (flag)
		{
			int materialId = this.Data.GetMaterialId();
			// The upgrade material must itself be a row of the equipment table.
			bool flag2 = RefEquipList.Instance.Get(materialId) == null;
			if (!flag2)
			{
				// The player then needs at least UpgradeMat of that item, and CanBuyByGD must
				// accept CostGD.
				bool flag3 = CommonFunction.GetPlayerItemCount(materialId.ToString()) < this.UpgradeMat;
				if (!flag3)
				{
					bool flag4 = !CommonFunction.CanBuyByGD((long)this.CostGD);
					if (!flag4)
					{
						this.CanUpgrade = true;
					}
				}
			}
		}
	}
}
