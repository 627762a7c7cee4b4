/*
 * Configures skill 20000066 as a gun-style attack that applies a shove effect. InitConfig attaches
 * the effect, sets the sound ids and HitCount, and registers _dt with the ParseSkillTxt singleton.
 * GetFirstSkillBase builds one SubSkill_Gun with a SkillTarget_Gun, a gun effect, a collider and a
 * hit trigger, and gives it no flight trigger.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Skill_20000066 : SkillConfigBase_Abs
    {
        public Skill_20000066()
        {
        }
        public override void InitConfig()
        {
            _id = "20000066";

            BuffRuneData buffList = new BuffRuneData();

            // The single effect targets the attacked unit with probability 100, has time 0.5 and
            // value 8 at 0.01 intervals, and a stacking maximum of 1.
            buffList.SetDamageBuff(new SkillEffect[] { new SkillEffect() { buffTarget = SkillEffect.BuffTargetType.Beattacker, buffProbability = 100, effectType = SkillEffectType.Shove, effectTime = 0.5f, effectValue = 8, effectInterval = 0.01f, SuperpositionMax = 1 } });

            PointerDt fly = new PointerDt(PointerType.SelfArea, 30, 999);
            RuneFxData fxData = new RuneFxData("", "109055", "109019", 0.00f, 0.0f, "", "0|0|0", 0, 1.0f);
            fxData.FxSound = "1";
            fxData.HitSound = "1001";

            _dt = new RuneSkillData(_id, buffList, FunctionType.Damage, DamageType.AttackPercent, 1f, 0f, fly, fxData);
            _dt.RuneFxData.HitCount = 999;
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            // The variable is typed SubSkillBase but holds a SubSkill_Gun, which is paired with
            // the SkillTarget_Gun below.
            SubSkillBase skill = new SubSkill_Gun();
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            SkillTarget_Gun target = new SkillTarget_Gun(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(target);
            list.Add(skill);
            List<SkillTriggerBase> trigger = new List<SkillTriggerBase>();
            // With FxSound set to "1" in InitConfig, the sound trigger is numbered 1 and the rest
            // 2 to 4. With an empty FxSound, ++index would number the rest 1 to 3 with no gap.
            int index = 0;
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                trigger.Add(new SkillTrigger_PlaySound(++index, skill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound3D));
            }
            // The gun effect passes true and 0.3 where the projectile builders pass false and 0.
            trigger.Add(new SkillTrigger_PlayGunFx(++index, skill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, true, 0.3f, _dt.FxScale));
            trigger.Add(new SkillTrigger_CheckCollider(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal }, SkillTargetEnum.Enemy));
            trigger.Add(new SkillTrigger_Hit(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, 1, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            skill.SetTriggers(trigger.ToArray());
            skill.SkillPerf = new SkillPerfBase(skill);
            return list;
        }
    }
}
