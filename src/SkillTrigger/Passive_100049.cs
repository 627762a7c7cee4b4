/*
 * Defines passive 100049: an Invincible effect with effectTime 3 and its own FxName, driven by a
 * TimeCountDown condition instead of Reborn. InitConfig registers it like the other passives.
 * GetFirstSkillBase also reports a SkillTrigger task to MgrSeasonPass, but only when the
 * controller is the local player, and then returns the usual helper output.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace SkillTrigger
{
	public class Passive_100049 : SkillConfigBase_Abs
	{
		public override void InitConfig()
		{
			_id = "100049";
			BuffRuneData buffRune = new BuffRuneData();
			PointerDt pointerDt = new PointerDt(PointerType.Appoint);
			buffRune.SetFunctionBuff(new SkillEffect[]
			{
				new SkillEffect
				{
					buffTarget = SkillEffect.BuffTargetType.Atker,
					effectType = SkillEffectType.Invincible,
					effectTime = 3,
					effectInterval = -1.0f,
					effectValue = 1f,
					buffProbability = 100f,
					SuperpositionMax = 1,
					FxName = "109023"
				}
			});
			RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0, "", "0|0|0", 1, 1f);
			_dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.Fixed, 0, 0, pointerDt, runeFxData);
			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			// The countdown takes 30f and true. The passive item also gets an extra false argument
			// that the Reborn passives leave out.
			var condition = new SkillTriggerCondition_TimeCountDown(30f, true);
			PassiveSkillConfig.PassiveConfigItem passive = new PassiveSkillConfig.PassiveConfigItem(ConditionType.TimeCountDown, condition, _id, false);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, passive);
			ParseSkillTxt.Instance.AddConfig(_id, this);
		}
		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			if (ctrl == PlayerCtrl.LocalPlayerInstance)
			{
				MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.SkillTrigger, "100049", 1);
			}
			return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
		}
	}
}
