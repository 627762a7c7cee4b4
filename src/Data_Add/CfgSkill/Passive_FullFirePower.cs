/*
 * Configures weapon passive 200019. InitConfig registers an AttackPercent damage skill carrying
 * shove and slow buffs under ConditionType.Reborn. GetFirstSkillBase takes its ring data from the
 * local player's SkillComponent_Normal rather than from ctrl, and builds two rings of orbiting
 * sub-skills from the outer and the inner SkillMainAround. Each ring has twice as many members as
 * its around's first sub-skill list. Each member gets sound, projectile effect, orbit flight,
 * collider and hit triggers drawn from that around's main rune skill. Both rings are returned in
 * one list.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace SkillTrigger
{
	public class Passive_FullFirePower : SkillConfigWpon//被动-枪-满载火力
	{
		public Passive_FullFirePower()
		{
			
		}

		
		public override void InitConfig()
		{
			_id = "200019";
			BuffRuneData buffData = new BuffRuneData();
			PointerDt pointDt = new PointerDt(PointerType.SelfArea,400,4);
			// Two buffs on the Beattacker: ForceShove with effectTime 0.2, and SpeedDown of -0.4
			// with effectTime 0.3. Each has probability 100 and stacks at most once.
			buffData.SetDamageBuff(new SkillEffect[]
				{
					new SkillEffect(){
						buffProbability = 100,
						buffTarget = SkillEffect.BuffTargetType.Beattacker,
						effectType = SkillEffectType.ForceShove,
						effectTime = 0.2f,
						effectInterval = 0.01f,
						damageType = DamageType.Fixed,
						effectValue = 0,//作用时距离
						FxName = "",
						SuperpositionMax = 1,
					},
					new SkillEffect(){
						buffProbability = 100,
						buffTarget = SkillEffect.BuffTargetType.Beattacker,
						effectType = SkillEffectType.SpeedDown,
						effectTime = 0.3f,
						effectInterval = 0.01f,
						damageType = DamageType.Fixed,
						effectValue = -0.4f,
						FxName = "",
						SuperpositionMax = 1,
					},
				});
			RuneFxData fxData = new RuneFxData("", "109011", "109002", 0,0, "","0|0|0", 0, 1f);
			// AttackPercent damage of 6. _dt.Speed is the only value from this record that
			// GetFirstSkillBase later reads.
			_dt = new RuneSkillData("200019",
				buffData, 
				FunctionType.Damage,
				DamageType.AttackPercent,
				6,
				0, 
				pointDt, fxData);
			
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
			var con = new SkillTriggerCondition_NoParam();
			var item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, con,_id);
            ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, item);

			ParseSkillTxt.Instance.AddConfig(_id, this);
		}
		
		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			List<SubSkillBase> list = new List<SubSkillBase>();
            // Requires the local player's SkillComponent to be a SkillComponent_Normal, because
            // the as-cast yields null otherwise. The ring comes from the local player, not from
            // ctrl.
            SkillMainAround around = (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Outside;
            RuneSkillData skillData = ParseSkillTxt.Instance.GetRuneSkillData(around.MainSkillId);
			// Member count is twice the size of the first sub-skill list, so 3 entries give 6
			// orbiters. An empty list gives 0, and the loop, which holds the only divisions by
			// num1, does not run.
			int num1 = around.SubSkills[0].Count * 2;
			for (int i = 0; i < num1; i++)
			{
				// The sub-skill is added to the result now and configured afterwards through the
				// same reference.
				SubSkillBase subBase = new SubSkillAround(i);

				SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) skillData.RuneFxData.SkillTarget);
				subBase.SetSkillTarget(target);
				subBase.Init(ctrl, skillData.SkillId, skillData.SkillId + "1");
				list.Add(subBase);

				List<SkillTriggerBase> list1 = new List<SkillTriggerBase>();
				// The sound trigger is added only when the main skill has a sound, so rank 1 may
				// be absent while the later ranks stay fixed.
				if (!string.IsNullOrEmpty(skillData.RuneFxData.FxSound))
				{
					list1.Add(new SkillTrigger_PlaySound(1, subBase, new SkillTriggerCondition_Time(skillData.RuneFxData.FxDelay),
						skillData.RuneFxData.FxSound));
				}

				list1.Add(new SkillTrigger_PlayFx(2, subBase, new SkillTriggerCondition_Time(skillData.RuneFxData.FxDelay),
					skillData.RuneFxData.Projectile, skillData.RuneFxData.Position, false, 0,
					skillData.FxScale));
				// The start angle is (i*360)/num1 in integer math; with 6 members this gives 0,
				// 60, 120 up to 300. The outer ring passes 1, BodyBips.None and -20f where the
				// inner ring passes only -1.
				list1.Add(new SkillTrigger_PlayAround_Fly(3, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify), _dt.Speed, skillData.Distance,
					i * 360 / num1, 1, BodyBips.None, -20f));
				// Collider check and hit share rank 5 and both wait on the sub-skill's broadcast.
				// The same layer array is used in both rings.
				list1.Add(new SkillTrigger_CheckCollider(5, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify),
					SkillCollider.OnTriggerType.EnterAndStay, new[] {12, 16, 19}));
				// Damage type, damage, hit effect, hit sound and buff list all come from the main
				// orbit skill, not from the shove and slow buffs set in InitConfig.
				list1.Add(new SkillTrigger_Hit(5, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify), skillData.DamageType,
					skillData.Damage, 999,
					skillData.RuneFxData.Hit, skillData.BuffList.ToArray(), skillData.RuneFxData.HitSound,BodyBips.BodyEffectRoot));
				subBase.SetTriggers(list1.ToArray());
				// Each member ends with a NextSkill performance given an empty string.
				subBase.SkillPerf = new SkillPerfSpecial_NextSkill(subBase, "");
			}
            // around, skillData and num1 are reassigned for the inner ring, so the second loop
            // reads the inner SkillMainAround's values.
            around = (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).Around_Inside;
            skillData = ParseSkillTxt.Instance.GetRuneSkillData(around.MainSkillId);
			num1 = around.SubSkills[0].Count * 2;
			for (int i = 0; i < num1; i++)
			{
				SubSkillBase subBase = new SubSkillAround(i);

				SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) skillData.RuneFxData.SkillTarget);
				subBase.SetSkillTarget(target);
				subBase.Init(ctrl, skillData.SkillId, skillData.SkillId + "1");
				list.Add(subBase);

				List<SkillTriggerBase> list1 = new List<SkillTriggerBase>();
				if (!string.IsNullOrEmpty(skillData.RuneFxData.FxSound))
				{
					list1.Add(new SkillTrigger_PlaySound(1, subBase, new SkillTriggerCondition_Time(skillData.RuneFxData.FxDelay),
						skillData.RuneFxData.FxSound));
				}

				list1.Add(new SkillTrigger_PlayFx(2, subBase, new SkillTriggerCondition_Time(skillData.RuneFxData.FxDelay),
					skillData.RuneFxData.Projectile, skillData.RuneFxData.Position, false, 0,
					skillData.FxScale));
				// The inner start angle is shifted by two slots: 360/num1*2 plus (i*360)/num1.
				// With 6 members this gives 120, 180 up to 420. Integer division truncates, so
				// with 14 members i=0 starts at 50.
				list1.Add(new SkillTrigger_PlayAround_Fly(3, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify), _dt.Speed, skillData.Distance,
					360 / num1 * 2 + i * 360 / num1, -1));
				list1.Add(new SkillTrigger_CheckCollider(5, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify),
					SkillCollider.OnTriggerType.EnterAndStay, new[] {12, 16, 19}));
				list1.Add(new SkillTrigger_Hit(5, subBase, new SkillTriggerCondition_Broadcast(subBase.Notify), skillData.DamageType,
					skillData.Damage, 999,
					skillData.RuneFxData.Hit, skillData.BuffList.ToArray(), skillData.RuneFxData.HitSound,BodyBips.BodyEffectRoot));
				subBase.SetTriggers(list1.ToArray());
				subBase.SkillPerf = new SkillPerfSpecial_NextSkill(subBase, "");
			}
			// The list holds all outer members first, then the inner ones.
			return list;
		}

		
	}
}
