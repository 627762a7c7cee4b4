/*
 * Turns equipment effect rows into localised descriptions and into runtime triggers. An
 * EquipEffectTrigger parses the row's '|'-separated Value by effect type; each Check call then
 * advances its counter through IsFired and, on a fire, either adjusts damage and adds skill
 * effects for a hit, or raises the owner's HP or attack for a kill. The PlayerCtrl overload acts
 * only on the two kill types that IsEffectiveOnDeath reports.
 */
using System.Collections.Generic;

using UnityEngine;
using System;

[Serializable]
public class EquipEffectData
{
	public int Id;
	public int Type;
	public string Value;
	public string Description;
	public string Description_English;
	public string Description_Traditional;
	/// <summary>
	/// Chinese and Chinese2 use Description and every other language uses Description_English;
	/// GetValue's strings fill the format slots in order, e.g. Value 10|3 puts 10 in {0} and 3 in
	/// {1}.
	/// </summary>
	public string GetDesc()
	{
		string language = GameDataManager.SystemLanguage;
		if (language == "Chinese" || language == "Chinese2")
		{
			return string.Format(Description, GetValue());
		}
		else
		{
			return string.Format(Description_English, GetValue());
		}
	}
	private string[] GetValue()
	{
		// For type 1, Value is a passive id and the single slot gets that passive's name; an
		// unknown id falls through to the raw Value split on '|'.
		if(Type == 1)
		{
			PassiveData dt = RefPassiveDataList.Instance.Get(Value);
			if(dt != null)
			{
				return new string[] { RefPassiveDataList.Instance.GetName(dt) };
			}
		}
		return Value.Split('|');
	}
}

public class RefEquipEffectList : BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>
{
	protected override string AssetPath 
	{
		get{ return "EquipEffect";}
	}	
	
	public EquipEffectData Get(int Id)
	{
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

public class EquipEffectTrigger
{
	public EquipEffectType Type;
	public EquipType EquipType;
	/// <summary>
	/// 自然数
	/// </summary>
	public int Interval;
	public int Probability;
	public float Value;
	public float Duration;
	/// <summary>
	/// 自然数
	/// </summary>
	public int TriggerCount;
	public int ValueLimit;
	public int CheckCount;

	/// <summary>
	/// Value layout by type: damage multiplier and vampire read Interval|Probability|Value; kill
	/// effects read Interval|Value|ValueLimit with Probability 100; Dot reads Value|Duration; stun
	/// reads Probability|Duration; Chain and Division read nothing. A wrong argument count logs the
	/// row and returns, leaving the remaining fields at zero.
	/// </summary>
	public EquipEffectTrigger(EquipEffectData data, EquipType type)
	{
		Type = (EquipEffectType)data.Type;
		this.EquipType = type;
		float[] args = ValueParseTool.ToFloats(data.Value, '|');
		switch (Type)
		{
			case EquipEffectType.ProbDamageMultipler:
			case EquipEffectType.ProbDamageVampire:
				if(args.Length != 3)
				{
					Debug.LogErrorFormat("配置无效:{0}", JsonUtility.ToJson(data));
					return;
				}
				Interval = (int)args[0];
				Probability = (int)args[1];
				Value = args[2];
				break;
			case EquipEffectType.KillAndLiftHpPercent:
			case EquipEffectType.KillAndLiftAttackPercent:
				if(args.Length != 3)
				{
					Debug.LogErrorFormat("配置无效:{0}", JsonUtility.ToJson(data));
					return;
				}
				Interval = (int)args[0];
				Probability = 100;
				Value = args[1];
				ValueLimit = (int)args[2];
				break;
			case EquipEffectType.Dot:
				if(args.Length != 2)
				{
					Debug.LogErrorFormat("配置无效:{0}", JsonUtility.ToJson(data));
					return;
				}
				Interval = 1;
				Probability = 100;
				Value = args[0];
				Duration = args[1];
				break;
			case EquipEffectType.ProbStun:
				if (args.Length != 2)
				{
					Debug.LogErrorFormat("配置无效:{0}", JsonUtility.ToJson(data));
					return;
				}
				Interval = 1;
				Probability = (int)args[0];
				Duration = args[1];
				break;
			case EquipEffectType.Chain:
			case EquipEffectType.Division:
				Interval = 1; 
				Probability = 100;
				break;
		}
	}

	/// <summary>
	/// Counts every call and fires only on every Interval-th one when the roll is at most
	/// Probability; e.g. Interval 3 can fire on calls 3, 6, 9. Once TriggerCount × Value reaches a
	/// positive ValueLimit it stops firing, so Value 5 with limit 20 allows four fires.
	/// </summary>
	private bool IsFired()
	{
		CheckCount++;
		if (ValueLimit > 0 && TriggerCount * Value >= ValueLimit)
		{
			return false;
		}
		else if (CheckCount % Interval == 0 && RandomTool.Range(1, 101) <= Probability)
		{
			TriggerCount++;
			return true;
		}
		return false;
	}

	public bool IsEffectiveOnDeath()
	{
		return Type == EquipEffectType.KillAndLiftAttackPercent || Type == EquipEffectType.KillAndLiftHpPercent;
	}

	public void Check(EquipType type, ref float damageRate, ref List<SkillEffect> skillEffectList)
	{
		// A SubWeapon or All trigger applies Dot and stun only when the hit's type equals its own;
		// this return comes before IsFired, so such hits do not advance CheckCount.
		if(EquipType == EquipType.SubWeapon || EquipType == EquipType.All)
		{
			if(Type == EquipEffectType.Dot || Type == EquipEffectType.ProbStun)
			{
				if (EquipType != type)
				{
					return;
				}
			}
		}
		if (!IsFired())
		{
			return;
		}
		switch (Type)
		{
			case EquipEffectType.ProbDamageMultipler:
				// Value is a multiplier, so 1.5 adds 0.5 to the running damage rate.
				damageRate += (Value - 1);
				break;
			case EquipEffectType.ProbDamageVampire:
				// Heals the local player by Value percent of its own max HP, e.g. 10 becomes 0.1.
				skillEffectList.Add(new SkillEffect()
				{
					shoterID = PlayerCtrl.LocalPlayerInstance.OwnerID,
					effectType = SkillEffectType.RecoverHP,
					buffTarget = SkillEffect.BuffTargetType.Atker,
					effectValue = Value * 0.01f,
					damageType = DamageType.SelfMaxHpPercent,
					effectTime = 0.001f,
					effectInterval = -1,
					buffProbability = 100,
				});
				break;
			case EquipEffectType.Dot:
				skillEffectList.Add(new SkillEffect()
				{
					skillId = 69.ToString(),
					buffTarget = SkillEffect.BuffTargetType.Beattacker,
					buffProbability = 100,
					damageType = DamageType.AttackPercent,
					effectType = SkillEffectType.Dot,
					effectValue = Value * 0.01f,
					effectTime = Duration,
					effectInterval = 0.25f,
					shoterID = PlayerCtrl.LocalPlayerInstance.OwnerID,
					FxName = "109042",
				});
				break;
			case EquipEffectType.ProbStun:
				skillEffectList.Add(new SkillEffect()
				{
					skillId = 52.ToString(),
					buffTarget = SkillEffect.BuffTargetType.Beattacker,
					buffProbability = 100,
					effectType = SkillEffectType.Stun,
					effectValue = 1,
					effectTime = Duration,
					effectInterval = 0.25f,
					FxName = "109041",
					SuperpositionMax = 0,
				});
				break;
		}
	}

	public void Check(PlayerCtrl owner)
	{
		if (!IsFired())
		{
			return;
		}
		// Other types still pass through IsFired above and use up a check.
		switch (Type)
		{
			case EquipEffectType.KillAndLiftHpPercent:
				// Value is a percentage, so 20 adds 0.2 to the HP ratio, and max health is
				// reapplied right after.
				owner.TotalAddition.AddProperty(new BufferAddition() 
				{ 
					PlayerHpPer = Value * 0.01f,
				});
				owner.RPC_SetMaxHealth();
				break;
			case EquipEffectType.KillAndLiftAttackPercent:
				owner.TotalAddition.AddProperty(new BufferAddition()
				{
					AddAttack = Value * 0.01f,
				});
				break;
		}
	}

	public void Print()
	{
		Debug.Log(JsonUtility.ToJson(this));
	}
}
