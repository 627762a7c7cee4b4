/*
 * Defines passive 200013 as a projectile skill rather than a plain stat buff. InitConfig sets a
 * Fly pointer with 10 and attaches a damage buff that applies RecoverHP to the struck target. It
 * also raises HitCount to 999 and makes target search pick the lowest HP percent, then registers
 * everything under one id with a Reborn condition. GetFirstSkillBase builds one sub-skill with an
 * optional sound and a laser trigger after FxDelay, plus a hit trigger that fires when the
 * sub-skill broadcasts through Notify.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace SkillTrigger
{
	public class Passive_200013 : SkillConfigBase_Abs
	{
		public override void InitConfig()
		{
			_id = "200013";
			BuffRuneData buffRune = new BuffRuneData();
			PointerDt pointerDt = new PointerDt(PointerType.Fly, 10);

			buffRune.SetDamageBuff(new SkillEffect[]
			{
				new SkillEffect
				{
					buffTarget = SkillEffect.BuffTargetType.Beattacker,
					effectType = SkillEffectType.RecoverHP,
					effectTime = 0.01f,
					effectInterval = -1.0f,
					buffProbability = 100f,
					SuperpositionMax = 999,
					FxName = string.Empty,
					damageType = DamageType.TargetMaxHpPercent,
					effectValue = 0.01f
				}
			});
			RuneFxData runeFxData = new RuneFxData("Projectile_004_1_head", "Projectile_004_1", "", 0, 0, "", "0|0|0", 2, 1f);
			// Set after construction, and read later by the SkillTrigger_Hit built in
			// GetFirstSkillBase.
			runeFxData.HitCount = 999;
			_dt = new RuneSkillData(_id, buffRune, FunctionType.Damage, DamageType.TargetHpPercent, 0, 0, pointerDt, runeFxData);
			_dt.SearchType = RuneSkillData.SearchEnemyType.MinHpPercent;
			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var condition = new SkillTriggerCondition_NoParam(100);
			PassiveSkillConfig.PassiveConfigItem passive = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id);
			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, passive);
			ParseSkillTxt.Instance.AddConfig(_id, this);
		}
		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			var subSkills = new List<SubSkillBase>();
			SubSkillBase thisSkill = new SubSkillBase();
			// The target kind comes from RuneFxData.SkillTarget cast to SkillTargetEnum, and both
			// positions start at zero.
			SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);

			thisSkill.SetSkillTarget(target);
			thisSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + 1);

			subSkills.Add(thisSkill);
			var triggers = new List<SkillTriggerBase>();
			if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))//播放音效
			{
				triggers.Add(new SkillTrigger_PlaySound(1, thisSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
			}
			triggers.Add(new SkillTrigger_LaserHitEnemy(2, thisSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.Speed));

			// Fires on a Notify broadcast from thisSkill rather than a timer. It receives the buff
			// list and the HitCount of 999 set in InitConfig.
			triggers.Add(new SkillTrigger_Hit(3, thisSkill, new SkillTriggerCondition_Broadcast(thisSkill.Notify),
					_dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound,
					BodyBips.BodyEffectRoot));

			thisSkill.SetTriggers(triggers.ToArray());
			thisSkill.SkillPerf = new SkillPerfSpecial_NextSkill(thisSkill, "");
			return subSkills;
		}
	}
}
