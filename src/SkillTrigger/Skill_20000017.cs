/*
 * Configures skill 20000017. InitConfig fills _dt and registers both _dt and this object with the
 * ParseSkillTxt singleton. GetFirstSkillBase reads _dt to build one auto-aimed projectile,
 * followed by three chained projectiles. InitConfig has to run first, because every builder reads
 * _dt.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SkillTrigger
{
    public class Skill_20000017 : SkillConfigBase_Abs
    {
        public Skill_20000017()
        {
        }
        public override void InitConfig()
        {
            _id = "20000017";

            BuffRuneData buffList = new BuffRuneData();
            // The pointer and effect values are passed through as given; HitCount is set to 1
            // after construction and feeds every hit trigger below.
            PointerDt fly = new PointerDt(PointerType.Fly, 20, 20);
            RuneFxData fxData = new RuneFxData("", "109032", "109019", 0.00f, 0.0f, "", "0|0|0", 0, 1.0f);
            fxData.HitCount = 1;
            _dt = new RuneSkillData(_id, buffList, FunctionType.Damage, DamageType.AttackPercent, 0.4f, 0f, fly, fxData);
            // RuneSkillDic.Add is keyed by _id, so with a standard Dictionary a second InitConfig
            // for the same id would throw.
            BaseMgrSingleton <ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            BaseMgrSingleton <ParseSkillTxt>.Instance.AddConfig(_id, this);

        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase skill = new SubSkillBase();
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(target);
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "0");
            list.Add(skill);
            //触发器
            List<SkillTriggerBase> trigger = new List<SkillTriggerBase>();
            // index is pre-incremented, so the five triggers are numbered 1 to 5 in the order they
            // are added.
            int index = 0;
            trigger.Add(new SkillTrigger_IgnoreTarget(++index, skill, new SkillTriggerCondition_Time(0), 999));
            // The effect waits on FxDelay, while flight, collision and hit take the skill's
            // Notify-based condition.
            trigger.Add(new SkillTrigger_PlayFxAtAutoAimTarget(++index, skill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, 0));
            trigger.Add(new SkillTrigger_Fly(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance)));
            trigger.Add(new SkillTrigger_CheckCollider(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.Enter, new int[] {(int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal, (int)BodyBips.BodyDefault}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget));
            trigger.Add(new SkillTrigger_Hit(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            skill.SetTriggers(trigger.ToArray());
            // The head skill's SkillPerf must exist before NormalChain, which calls
            // parentSkill.SkillPerf.SetNextSkill on it.
            skill.SkillPerf = new SkillPerfFlashChain_Once(skill);
            // remainCount 3 adds three follow-ups: the calls with 3, 2 and 1 each create one link,
            // and the call with 1 stops because 0 > 0 is false.
            NormalChain(ctrl, skill, 3);

            return list;
        }

        /// <summary>
        /// Same recursion as SkillConfigTools.NormalChain, but it reads _dt, uses PlayWponFx for
        /// the effect and gives each link a SkillPerfFlashChain_Once instead of a
        /// SkillPerfFlyChain.
        /// </summary>
        public void NormalChain(CharacterBaseCtrl ctrl, SubSkillBase parentSkill, int remainCount)
        {
            SubSkillBase skill3 = new SubSkillBase();
            skill3.SetSkillTarget(parentSkill.SkillTarget);
            skill3.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            //触发器
            List<SkillTriggerBase> trigger3 = new List<SkillTriggerBase>();
            trigger3.Add(new SkillTrigger_PlayWponFx(2, skill3, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position,false,0, _dt.RuneFxData.FxScale));
            trigger3.Add(new SkillTrigger_Fly(3, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance),0,true));
            trigger3.Add(new SkillTrigger_CheckCollider(4, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), SkillCollider.OnTriggerType.Enter, new int[] { (int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal, (int)BodyBips.BodyDefault }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget));
            trigger3.Add(new SkillTrigger_Hit(5, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray() ,_dt.RuneFxData.HitSound , BodyBips.BodyEffectRoot));

            skill3.SetTriggers(trigger3.ToArray());
            skill3.SkillPerf = new SkillPerfFlashChain_Once(skill3);
            parentSkill.SkillPerf.SetNextSkill(skill3);
            if (remainCount - 1 > 0)
            {
                NormalChain(ctrl, skill3, remainCount - 1);
            }
        }
    }
}
