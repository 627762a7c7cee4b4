/*
 * Defines passive 100050, an AddActiveSkill effect on the attacker that carries an ObjStr value
 * and is armed by the Reborn condition. InitConfig registers the rune data, passive entry and this
 * config under one id. GetFirstSkillBase builds sub-skills from the stored _dt through the shared
 * passive helper.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace SkillTrigger
{
	public class Passive_100050 : SkillConfigBase_Abs
	{
		public override void InitConfig()
		{
			_id = "100050";
			BuffRuneData buffRune = new BuffRuneData();
			PointerDt pointerDt = new PointerDt(PointerType.Appoint);
			buffRune.SetFunctionBuff(new SkillEffect[]
			{
				new SkillEffect
				{
					// Only this effect and the one in 100042 set ObjStr in this set, and only this
					// one gives it a non-empty value. The stack cap is 1.
					buffTarget = SkillEffect.BuffTargetType.Atker,
					effectType = SkillEffectType.AddActiveSkill,
					effectTime = -1.0f,
					effectInterval = -1.0f,
					effectValue = 1f,
					buffProbability = 100f,
					SuperpositionMax = 1,
					FxName = string.Empty,
					ObjStr = "20000036"
				}
			});
			RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0, "", "0|0|0", 1, 1f);
			_dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.Fixed, 0, 0, pointerDt, runeFxData);
			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var condition = new SkillTriggerCondition_NoParam(100);
			PassiveSkillConfig.PassiveConfigItem passive = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, passive);
			ParseSkillTxt.Instance.AddConfig(_id, this);
		}

		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}
	}
}
