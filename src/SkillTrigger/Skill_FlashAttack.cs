/*
 * Configures a chained strike registered under id 20000016, which does not match the class name.
 * InitConfig sets HitCount to 5 and registers _dt with the ParseSkillTxt singleton.
 * GetFirstSkillBase builds one skill whose connect-target trigger starts at time zero and whose
 * hit trigger takes the skill's Notify-based condition.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillTrigger
{
    public class Skill_FlashAttack : SkillConfigBase_Abs
    {
        public Skill_FlashAttack()
        {
        }
        public override void InitConfig()
        {
            _id = "20000016";

            BuffRuneData buffList = new BuffRuneData();
            PointerDt fly = new PointerDt(PointerType.SelfArea, 0, 999);
            // The projectile string is empty; the connect trigger below passes its own fixed
            // effect names instead.
            RuneFxData fxData = new RuneFxData("", "", "109015", 0.00f, 0.0f, "Skill1", "0|0|0", 0, 1.0f);
            fxData.HitCount = 5;

            _dt = new RuneSkillData(_id, buffList, FunctionType.Damage, DamageType.AttackPercent, 8f, 2f, fly, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase skill = new SubSkillBase();
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(target);
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            list.Add(skill);
            List<SkillTriggerBase> trigger = new List<SkillTriggerBase>();
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                trigger.Add(new SkillTrigger_PlaySound(1, skill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound2D));
            }
            // HitCount 5 goes to both the connect trigger and the hit trigger, so the two stay
            // equal. This call passes 0.15, true and 30 where FlashChain passes 0.4, false and 7.
            trigger.Add(new SkillTrigger_FxConnectTarget(3, skill, new SkillTriggerCondition_Time(0), 0.15f, _dt.RuneFxData.HitCount, "109001_head", "109001", _dt.RuneFxData.Hit, true, 30, BodyBips.BodyEffectRoot));
            // The hit effect is an empty string; only the connect trigger receives
            // _dt.RuneFxData.Hit.
            trigger.Add(new SkillTrigger_Hit(5, skill, new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, "", _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            skill.SetTriggers(trigger.ToArray());
            skill.SkillPerf = new SkillPerfBase(skill);
            return list;
        }

       
    }
}
