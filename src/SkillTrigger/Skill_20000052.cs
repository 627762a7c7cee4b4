/*
 * Configures skill 20000052 as a single straight projectile with sound and lingering collision.
 * InitConfig sets FxSound and HitSound after building RuneFxData, then registers _dt and this
 * config with the ParseSkillTxt singleton. GetFirstSkillBase turns _dt into one SubSkillBase with
 * five triggers and a SkillPerfBase.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillTrigger
{
    public class Skill_20000052 : SkillConfigBase_Abs
    {
        public Skill_20000052()
        {
        }
        public override void InitConfig()
        {
            _id = "20000052";

            BuffRuneData buffList = new BuffRuneData();
            PointerDt fly = new PointerDt(PointerType.Fly, 30, 50);
            RuneFxData fxData = new RuneFxData("Weapon_16_head", "Weapon_16_layser", "Weapon_16_hit", 0.00f, 0.0f, "", "0|0|0", 0, 1.0f);
            // FxSound is non-empty, so the IsNullOrEmpty check in GetFirstSkillBase adds the sound
            // trigger.
            fxData.FxSound = "1";
            fxData.HitSound = "1001";

            _dt = new RuneSkillData(_id, buffList, FunctionType.Damage, DamageType.AttackPercent, 1.3f, 0f, fly, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase skill = new SubSkillBase();
            // Init runs before SetSkillTarget here, the reverse of the order in the other
            // builders.
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(target);
            list.Add(skill);
            //触发器
            List<SkillTriggerBase> trigger = new List<SkillTriggerBase>();

            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                trigger.Add(new SkillTrigger_PlaySound(1, skill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound3D));
            }
            // The sound and the effect both wait on FxDelay, and the effect scale comes from
            // _dt.FxScale.
            trigger.Add(new SkillTrigger_PlayFx(2, skill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0,  _dt.FxScale));
            trigger.Add(new SkillTrigger_Fly(3, skill, new SkillTriggerCondition_Broadcast(skill.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 0, true));
            // Collision uses EnterAndStay and checks only the middle and normal body bips. It
            // targets SkillTargetEnum.Enemy directly instead of the configured target and passes
            // an extra 0.1 value.
            trigger.Add(new SkillTrigger_CheckCollider(4, skill, new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal }, SkillTargetEnum.Enemy,0.1f));
            trigger.Add(new SkillTrigger_Hit(5, skill, new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, 1, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            skill.SetTriggers(trigger.ToArray());
            skill.SkillPerf = new SkillPerfBase(skill);
            return list;
        }


    }
}
