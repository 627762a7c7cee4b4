/*
 * Defines passive 200014. InitConfig registers a SelfArea damage skill whose pointer uses the
 * configured blade speed. GetSkillMain wraps the sub-skills in a SkillMainAround of type
 * WponInside. GetFirstSkillBase makes one SubSkillAround per InitBladeCount, each with sound,
 * effect, around-fly, collider and hit triggers, and spaces their start angles evenly around 360.
 * Each call to GetFirstSkillBase also overwrites the shared RuneFxData.Projectile with the local
 * player's weapon effect name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace SkillTrigger
{
	public class Passive_200014 : SkillConfigWpon
	{
		public override void InitConfig()
		{
			_id = "200014";
			BuffRuneData buffRune = new BuffRuneData();
			// The speed comes from MgrNewMain's parameters, so MgrNewMain.instance must exist when
			// InitConfig runs.
			PointerDt pointerDt = new PointerDt(PointerType.SelfArea, MgrNewMain.instance.Params.InitBladeSpeed, 2.5f);

			buffRune.SetDamageBuff();

			RuneFxData runeFxData = new RuneFxData("", "109011_1", "109019", 0, 0, "", "0|0|0");
			_dt = new RuneSkillData(_id, buffRune, FunctionType.Damage, DamageType.AttackPercent, 1f, 0, pointerDt, runeFxData);
			ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);

			var condition = new SkillTriggerCondition_NoParam(100);
			PassiveSkillConfig.PassiveConfigItem passive = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id);

			ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, passive);
			ParseSkillTxt.Instance.AddConfig(_id, this);
		}
		public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
		{
			var subSkills = new List<SubSkillBase>();
			// This writes into the registered _dt, which is shared by every caller. It reads the
			// local player even when ctrl is another character.
			_dt.RuneFxData.Projectile = PlayerCtrl.LocalPlayerInstance.WponComponent.Wpon2FxName;
			SubSkillBase thisSkill;
			for (int i = 0; i < MgrNewMain.instance.Params.InitBladeCount; i++)
			{
				thisSkill = new SubSkillAround(i);
				SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);

				thisSkill.SetSkillTarget(target);
				thisSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + 1);

				subSkills.Add(thisSkill);
				var triggers = new List<SkillTriggerBase>();
				if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))//播放音效
				{
					triggers.Add(new SkillTrigger_PlaySound(1, thisSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
				}
				triggers.Add(new SkillTrigger_PlayFx(2, thisSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
				   _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale, 0, true));

				// The start angle is i * 360 / InitBladeCount, so 4 blades start at 0, 90, 180 and
				// 270. With a count of 0 the loop never runs, no division happens and the list
				// comes back empty.
				triggers.Add(new SkillTrigger_PlayAround_Fly(3, thisSkill, new SkillTriggerCondition_Broadcast(thisSkill.Notify),
				  _dt.Speed, _dt.Distance, i * 360f / MgrNewMain.instance.Params.InitBladeCount, -1, BodyBips.None, 0, true));

				triggers.Add(new SkillTrigger_CheckCollider(4, thisSkill, new SkillTriggerCondition_Broadcast(thisSkill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
					new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy));
				triggers.Add(new SkillTrigger_Hit(5, thisSkill, new SkillTriggerCondition_Broadcast(thisSkill.Notify),
					_dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound,
					BodyBips.BodyEffectRoot));

				thisSkill.SetTriggers(triggers.ToArray());
				thisSkill.SkillPerf = new SkillPerfSpecial_NextSkill(thisSkill, "");
			}

			return subSkills;
		}
		public override SkillMain GetSkillMain(string ownerId)
		{
			var player = RoomDataManager.instance.GetGamePlayer(ownerId);
			// Returns null when ownerId matches no player, so callers must handle a missing
			// SkillMain.
			if (player != null)
			{
				SkillMainAround skillMain = new SkillMainAround() { AroundSkilType = AroundSkillType.WponInside };
				skillMain.Init(_dt.SkillId, GetFirstSkillBase(player));
				return skillMain;
			}
			return null;
		}
	}
}
