/*
 * Configures skill 20000018 as a three-way spread of straight projectiles. InitConfig registers
 * _dt and this object with the ParseSkillTxt singleton. GetFirstSkillBase returns three
 * independent skills, each with its own trigger array and a SkillPerfFlyDivision. NormalDivision
 * builds a tree of three-way splits under a given parent through SkillPerf.SetNextSkill.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Skill_20000018 : SkillConfigBase_Abs
    {
        public Skill_20000018()
        {
        }
        public override void InitConfig()
        {
            _id = "20000018";

            BuffRuneData buffList = new BuffRuneData();
            PointerDt fly = new PointerDt(PointerType.Fly, 20, 20);
            RuneFxData fxData = new RuneFxData("", "109033", "109019", 0.00f, 0.0f, "", "0|0|0", 0, 1.0f);
            fxData.HitCount = 1;

            _dt = new RuneSkillData(_id, buffList, FunctionType.Damage, DamageType.AttackPercent, 0.40f, 0f, fly, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            int count = 3;
            List<SubSkillBase> list = new List<SubSkillBase>();
            for (int i = 0; i < count; i++)
            {
                {

                    // count / 2 is integer division, so with count 3 the offsets are (0-1)*15,
                    // (1-1)*15 and (2-1)*15, which gives -15, 0 and 15 along Vector3.up. An even
                    // count gives an uneven spread; count 4 gives -30, -15, 0 and 15.
                    SkillTarget target = new SkillTarget(Vector3.up * (i - count / 2) * 15, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
                    SubSkillBase skill = new SubSkillBase();
                    skill.SetSkillTarget(target);
                    // All three skills use Init suffix "0", so they share the same id string.
                    skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "0");
                    list.Add(skill);
                    List<SkillTriggerBase> trigger = new List<SkillTriggerBase>();
                    // index restarts each iteration, so every skill's triggers are numbered 1 to
                    // 5.
                    int index = 0;
                    trigger.Add(new SkillTrigger_IgnoreTarget(++index, skill, new SkillTriggerCondition_Time(0), 999));
                    trigger.Add(new SkillTrigger_PlayWponFx(++index, skill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.RuneFxData.FxScale));
                    trigger.Add(new SkillTrigger_Fly(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance),0, true));
                    trigger.Add(new SkillTrigger_CheckCollider(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.Enter, new int[] { (int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal, (int)BodyBips.BodyDefault }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget));
                    trigger.Add(new SkillTrigger_Hit(++index, skill, new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

                    skill.SetTriggers(trigger.ToArray());
                    skill.SkillPerf = new SkillPerfFlyDivision(skill);
                }
            }
            return list;

        }
        /// <summary>
        /// Builds three children under parentSkill, each reusing its SkillTarget. It recurses into
        /// each child before storing it, so the whole subtree exists before the array reaches the
        /// parent. remainCount 2 gives 3 + 9 = 12 skills, and remainCount 3 gives 3 + 9 + 27 = 39.
        /// A count of 1 or less still makes one level of three.
        /// </summary>
        public void NormalDivision(CharacterBaseCtrl ctrl, SubSkillBase parentSkill, int remainCount)
        {
            int count = 3;
            SubSkillBase[] subs = new SubSkillBase[count];
            for (int j = 0; j < count; j++)
            {
                SubSkillBase skill3 = new SubSkillBase();
                skill3.SetSkillTarget(parentSkill.SkillTarget);
                skill3.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                //触发器
                List<SkillTriggerBase> trigger3 = new List<SkillTriggerBase>();
                trigger3.Add(new SkillTrigger_PlayFx(2, skill3, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.RuneFxData.FxScale));
                trigger3.Add(new SkillTrigger_Fly(3, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance),0,true));
                trigger3.Add(new SkillTrigger_CheckCollider(4, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), SkillCollider.OnTriggerType.Enter, new int[] { (int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal, (int)BodyBips.BodyDefault }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget));
                // The hit count here is a literal 999 rather than HitCount.
                trigger3.Add(new SkillTrigger_Hit(5, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

                skill3.SetTriggers(trigger3.ToArray());
                skill3.SkillPerf = new SkillPerfFlyDivision(skill3);
                if (remainCount - 1 > 0)
                {
                    NormalDivision(ctrl, skill3, remainCount - 1);
                }
                subs[j] = skill3;
            }
            // The parent receives all three children in a single SetNextSkill call with an array,
            // after the loop finishes.
            parentSkill.SkillPerf.SetNextSkill(subs);
        }
    }
}
