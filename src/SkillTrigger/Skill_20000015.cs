/*
 * Sets up skill 20000015, a self-area skill with no projectile. InitConfig sets a self-area
 * pointer and a hit count of 999. GetFirstSkillBase gives its one sub-skill up to four triggers:
 * an optional animation, an attack-move-hold trigger, a distance check sized from the caster's
 * model radius, and a broadcast-driven hit. It then assigns a SkillPerfSpecial_NextSkill with an
 * empty string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Skill_20000015 : SkillConfigBase_Abs
    {
        public Skill_20000015()
        {

        }

        public override void InitConfig()
        {
            // 旋风
            _id = "20000015";

            //构建符石
            var runeData = new BuffRuneData();
            
            //指示类型
            var pointer = new PointerDt(PointerType.SelfArea, 999f, 999);

            var fxData = new RuneFxData("", "", "", 0f, 0, "TurtleShell_Attack01_2", "0|0|0", 0, 1f);
            fxData.HitCount = 999;

            //符石伤害值1，攻击力百分比
            _dt = new RuneSkillData(_id, runeData, FunctionType.Damage, DamageType.AttackPercent, 1f, 1f, pointer, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            var list = new List<SubSkillBase>();

            //基础
            SubSkillBase one = new SubSkillBase();
            
            
            SkillTarget tt = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            one.SetSkillTarget(tt);
            
            // The instance id suffix here is "0", which gives "200000150".
            one.Init(ctrl, _dt.SkillId, _dt.SkillId + "0");  //此技能id，释放者，该技能释放者的身份id
            list.Add(one);

            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            // The animation trigger is added only when RuneFxData.Animation has text, so the
            // sub-skill can end up with three triggers.
            if (!string.IsNullOrEmpty(_dt.RuneFxData.Animation))
            {
                triggers.Add(new SkillTrigger_PlayAnimation(0, one, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation));
            }

            // The ids are 0, 5, 1 and 2 in the order the triggers are added, so list order and id
            // order differ.
            triggers.Add(new SkillTrigger_AttackMoveHolding(5, one, new SkillTriggerCondition_Time(0f), false,true,true));//击打不震动

            // The check distance is the caster's model radius plus 1; a radius of 0.5 gives 1.5.
            float distance = ctrl.ppData.ModelRadius + 1;
            // This check starts after 0.2 instead of at 0. It passes the distance together with
            // 3.5, 0.6 and 0.0001.
            triggers.Add(new SkillTrigger_CheckDistanceAnimation(1, one, new SkillTriggerCondition_Time(0.2f), distance, 3.5f, 0.6f, 0.0001f, false));

            //伤害
            triggers.Add(new SkillTrigger_Hit(2, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, 999,
                _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            one.SetTriggers(triggers.ToArray());
            one.SkillPerf = new SkillPerfSpecial_NextSkill(one, "");

            return list;
        }
    }
}
