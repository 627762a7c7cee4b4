/*
 * Serves the equipment table loaded from the Equip asset, with linear lookups, random draws and
 * rolls for new items. RandomData remembers its last pick in lastRandomId, which every caller of
 * the singleton shares, and uses it to steer the next draw. GetNewEffect rolls stats with
 * EquipData.GetNewValue and builds a '|'-joined string of effect ids, the form EquipInfo splits
 * when it loads an item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RefEquipList : BaseRefDataSingleton<RefEquipList, EquipData>
{
	protected override string AssetPath
	{
		get
		{
			return "Equip";
		}
	}

	public EquipData Get(int Id)
	{
		int count = this.refList.Count;
		for (int i = 0; i < count; i++)
		{
			if (this.refList[i].Id == Id)
			{
				return this.refList[i];
			}
		}
		return null;
	}

	public List<EquipData> GetEquipsByType(string type, int quality)
	{
		List<EquipData> list = new List<EquipData>();
		int count = this.refList.Count;
		for (int i = 0; i < count; i++)
		{
			EquipData equipData = this.refList[i];
			if (equipData.Quality == quality && equipData.TypeString == type)
			{
				list.Add(equipData);
			}
		}
		return list;
	}

	private int lastRandomId;

	public EquipData RandomData(string type, int minQuality = 0, int maxQuality = 5)
	{
		List<EquipData> list = new List<EquipData>();
		List<EquipData> skipped = new List<EquipData>();
		int count = this.refList.Count;
		for (int i = 0; i < count; i++)
		{
			EquipData equipData = this.refList[i];
			// An empty type allows any row whose EquipTypeInt is below 6; otherwise TypeString
			// must match exactly. Both quality bounds are inclusive.
			if ((!string.IsNullOrEmpty(type) || equipData.EquipTypeInt < 6) && (string.IsNullOrEmpty(type) || !(equipData.TypeString != type)) && equipData.Quality >= minQuality && equipData.Quality <= maxQuality)
			{
				if (type != "Material")
				{
					// Outside Material, a row whose id differs from the last pick by a multiple of
					// 1000 below 6000 is set aside: after 2003, rows 2003 and 4003 are set aside,
					// but 2004 and 8003 stay. Set-aside rows are used only when nothing else
					// qualifies.
					this.diff = Math.Abs(equipData.Id - this.lastRandomId);
					if (this.diff < 6000 && this.diff % 1000 == 0)
					{
						skipped.Add(equipData);
						continue;
					}
				}
				list.Add(equipData);
			}
		}
		if (list.Count == 0)
		{
			list = skipped;
		}
		if (list.Count == 0)
		{
			return null;
		}
		EquipData equipData2 = list[RandomTool.Range(0, list.Count)];
		this.lastRandomId = equipData2.Id;
		return equipData2;
	}

	private int diff;

	public void GetNewEffect(int equipId, ref string effect, ref JsonValue value)
	{
		EquipData equip = this.Get(equipId);
		if (equip == null)
		{
			return;
		}
		value = equip.GetNewValue();
		// Quality minus one effects are drawn, so quality 3 gets two and quality 1 or less gets
		// none, although value is still rolled.
		int num = Mathf.Max(0, equip.Quality - 1);
		if (num == 0)
		{
			return;
		}
		if (string.IsNullOrEmpty(equip.RandomEffect))
		{
			return;
		}
		List<EquipEffectData> effects = equip.GetEffects();
		if (!string.IsNullOrEmpty(equip.FixedEffect))
		{
			// EquipInfo adds the fixed effect when it loads the item, so that effect is removed
			// from the draw here.
			effects.RemoveAll((EquipEffectData d) => d.Id == equip.FixedEffect.ToInt());
		}
		num = Mathf.Min(num, effects.Count);
		for (int i = 0; i < num; i++)
		{
			if (effects.Count == 0)
			{
				break;
			}
			EquipEffectData item = effects[RandomTool.Range(0, effects.Count)];
			// Several Type 1 effects can be drawn, but drawing any other Type removes all rows of
			// that Type, so it appears only once.
			if (item.Type != 1)
			{
				effects.RemoveAll((EquipEffectData d) => d.Type == item.Type);
			}
			else
			{
				effects.Remove(item);
			}
			// Ids are appended to the caller's string, with '|' placed only between the ids from
			// this call.
			effect += ((i <= 0) ? string.Empty : "|") + item.Id.ToString();
		}
	}
}
