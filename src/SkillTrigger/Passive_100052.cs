/*
 * Defines passive 100052, a MissionCompelteRecoverHp effect of 0.15 with damageType
 * SelfMaxHpPercent and a named effect, armed by Reborn. Registration follows the sibling passives
 * under one id. GetFirstSkillBase also broadcasts a SkillTrigger task for 100052 to MgrSeasonPass
 * when the controller is the local player, then returns the shared helper's sub-skills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace SkillTrigger
{
	public class Passive_100052 : SkillConfigBase_Abs
	{
		public override void InitConfig()
		{
			_id = "100052";
			BuffRuneData buffRune = new BuffRuneData();
			PointerDt pointerDt = new PointerDt(PointerType.Appoint);
			buffRune.SetFunctionBuff(new SkillEffect[]
            {
				new SkillEffect()
				{
					buffTarget = SkillEffect.BuffTargetType.Atker,
					effectType = SkillEffectType.MissionCompelteRecoverHp,
					effectTime = -1.0f,
					effectInterval = -1.0f,
					damageType = DamageType.SelfMaxHpPercent,
					effectValue = 0.15f,
					buffProbability = 100f,
					SuperpositionMax = 999,
					FxName = "Rune_baoqi"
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
			// Only the local player's controller reports the task; any other ctrl goes straight to
			// the helper.
			if (ctrl == PlayerCtrl.LocalPlayerInstance)
			{
				MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.SkillTrigger, "100052", 1);
			}
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}
	}
}
