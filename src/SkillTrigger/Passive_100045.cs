/*
 * Defines passive 100045, a KillEnemyAddAtk effect on the attacker that is triggered by the
 * KillPlayer condition rather than Reborn. As in the sibling passives, InitConfig registers the
 * rune data, the passive entry and this object under one id. GetFirstSkillBase hands the stored
 * _dt to the shared helper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace SkillTrigger
{
public class Passive_100045 : SkillConfigBase_Abs
{
	public override void InitConfig()
	{
		_id = "100045";
		BuffRuneData buffRune = new BuffRuneData();
		PointerDt pointerDt = new PointerDt(PointerType.Appoint);
		buffRune.SetFunctionBuff(new SkillEffect[]
		{
			new SkillEffect
			{
				// SuperpositionMax is 20 here, while the other passives in this set use 1 or 999.
				buffTarget = SkillEffect.BuffTargetType.Atker,
				effectType = SkillEffectType.KillEnemyAddAtk,
				effectTime = -1.0f,
				effectInterval = -1.0f,
				effectValue = 0.02f,
				buffProbability = 100f,
				SuperpositionMax = 20,
				FxName = string.Empty
			}
		});
		RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0, "", "0|0|0", 1, 1f);
		_dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.Fixed, 0, 0, pointerDt, runeFxData);
		ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
		var condition = new SkillTriggerCondition_KillPlayer();
		PassiveSkillConfig.PassiveConfigItem passive = new PassiveSkillConfig.PassiveConfigItem(ConditionType.KillPlayer, condition, _id);
		ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, passive);
		ParseSkillTxt.Instance.AddConfig(_id, this);
	}
	public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
	{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}
	}
}
