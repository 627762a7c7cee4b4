/*
 * Defines skill 20000067 as two projectile sub-skills, each followed by a burst sub-skill.
 * GetFirstSkillBase builds both projectiles in one loop. Each plays sound and animation, aims with
 * its own random value, and launches its effect at StartAttack. On the Notify broadcast it flies,
 * checks colliders and applies hits. Only the second also releases movement after EndAttack. Each
 * projectile's SkillPerfSpecial_NextSkillEnd receives a burst from GetNextSkill, which checks
 * colliders and hits on its own broadcast. InitConfig sets _dt, which the other two methods read,
 * so InitConfig must run before them.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000067 : SkillConfigBase_Abs
{
    public const string ID = "20000067";

    public Skill_20000067()
    {
    }

    //需要在子类重写
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        int i;
        int loopCount = 2;
        // triggerIndex is declared outside the loop, so numbering continues from one projectile to
        // the next. The first projectile gets indices 1 to 9. The second gets 10 to 20, because it
        // adds two more triggers.
        int triggerIndex = 1;
        for (i = 0; i < loopCount; i++)
        {
            SubSkillBase skill = new SubSkillBase();
            // The loop index is appended to the skill id as text, giving suffixes 0 and 1.
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + i);

            var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(skillTarget);

            List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
            triggerList.Add(new SkillTrigger_PlaySound(triggerIndex++, skill,
                new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
            triggerList.Add(new SkillTrigger_PlayAnimation(triggerIndex++, skill,
                new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Animation));
            //移动
            if (i == 0)
                triggerList.Add(new SkillTrigger_AttackMoveHolding(triggerIndex++, skill,
                    new SkillTriggerCondition_Time(0), true, true, false));
            else
                triggerList.Add(new SkillTrigger_AttackMoveHolding(triggerIndex++, skill,
                    new SkillTriggerCondition_Time(0), true, true, true));
            // The movement lock added above differs only in its last flag: false for i == 0 and
            // true for i == 1. RandomTool.Range(-20, 20) is evaluated while each projectile is
            // built, so the two AimTarget triggers get independent values. Those values stay fixed
            // until GetFirstSkillBase runs again.
            triggerList.Add(new SkillTrigger_AimTarget(triggerIndex++, skill,
                new SkillTriggerCondition_Time(0), true,
                false, RandomTool.Range(-20, 20) ,  true));
            triggerList.Add(new SkillTrigger_PlayFx(triggerIndex++, skill,
                new SkillTriggerCondition_AnimaFinish(skill.Ctrl, DataScript.StartAttack),
                _dt.RuneFxData.Projectile, "0|0|0", false, 0, _dt.RuneFxData.FxScale, 0, false));

            triggerList.Add(new SkillTrigger_Fly(triggerIndex++, skill, new SkillTriggerCondition_Broadcast(skill.Notify),
                FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance)));
            // Only the second projectile gets the EndAttack end trigger and the AttackMoveHolding
            // that waits for EndAttack with false, false, true.
            if (i == 1)
            {
                triggerList.Add(new SkillTrigger_EndTriggerForAni(triggerIndex++, skill,
                    new SkillTriggerCondition_Time(), DataScript.EndAttack));
                triggerList.Add(new SkillTrigger_AttackMoveHolding(triggerIndex++, skill,
                    new SkillTriggerCondition_AnimaFinish(skill.Ctrl, DataScript.EndAttack), false, false, true));
            }


            triggerList.Add(new SkillTrigger_CheckSreen(triggerIndex++, skill, new SkillTriggerCondition_Time(), 0.2f,
                _dt.Speed));
            // The first-stage collider check adds Player_0_BOSS and Player_0_Monster to the three
            // base factions. The burst in GetNextSkill adds Monster_2 as well.
            triggerList.Add(new SkillTrigger_CheckCollider(triggerIndex++, skill,
                new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                new int[]
                {
                    (int) SkillFactionDefine.FactionType.Player_0, (int) SkillFactionDefine.FactionType.Monster_1G,
                    (int) SkillFactionDefine.FactionType.Monster_1P,
                    (int) SkillFactionDefine.FactionType.Player_0_BOSS,
                    (int) SkillFactionDefine.FactionType.Player_0_Monster
                }
                , (SkillTargetEnum) _dt.RuneFxData.SkillTarget, 999));
            triggerList.Add(new SkillTrigger.SkillTrigger_Hit(triggerIndex++, skill,
                new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount,
                _dt.RuneFxData.Hit, new SkillEffect[] { }, _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            skill.SetTriggers(triggerList.ToArray());

            // SetNextSkill is reached through a cast, so SkillPerf must be a
            // SkillPerfSpecial_NextSkillEnd before that line runs. SetStartParam receives i * 1,
            // which is 0 for the first projectile and 1 for the second.
            skill.SkillPerf = new SkillPerfSpecial_NextSkillEnd(skill);
            skill.SetStartParam(i * 1);
            ((SkillPerfSpecial_NextSkillEnd) skill.SkillPerf).SetNextSkill(GetNextSkill(skill, ctrl));
            // GetNextSkill runs once per projectile, so each projectile holds its own burst array
            // rather than sharing one.
            skillList.Add(skill);
        }


        return skillList;
    }


    /// <summary>
    /// Builds a one-element array holding a burst sub-skill with id suffix _2. Its triggers are
    /// numbered from 0: an EndTriggerForTime with 0.3f, the 109026_3 effect, and then, on the
    /// burst's Notify broadcast, a collider check and a Hit using _dt's damage type and damage.
    /// </summary>
    public SubSkillBase[] GetNextSkill(SubSkillBase parent, CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        SubSkillBase skill = new SubSkillBase();
        skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "_2");

        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        skill.SetSkillTarget(skillTarget);
        List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
        int triggerIndex = 0;
        triggerList.Add(new SkillTrigger_EndTriggerForTime(triggerIndex++, skill,
            new SkillTriggerCondition_Time(), 0.3f));
        triggerList.Add(new SkillTrigger_PlayFx(triggerIndex++, skill, new SkillTriggerCondition_Time(), "109026_3",
            "0|0|0", default, 5, _dt.RuneFxData.FxScale, 0, false));
        triggerList.Add(new SkillTrigger_CheckCollider(triggerIndex++, skill,
            new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
            new int[]
            {
                (int) SkillFactionDefine.FactionType.Player_0, (int) SkillFactionDefine.FactionType.Monster_1G,
                (int) SkillFactionDefine.FactionType.Monster_1P, (int) SkillFactionDefine.FactionType.Monster_2,
                (int) SkillFactionDefine.FactionType.Player_0_BOSS,
                (int) SkillFactionDefine.FactionType.Player_0_Monster
            }
            , (SkillTargetEnum) _dt.RuneFxData.SkillTarget, 999, 0.5f));
        // This hit count is the literal 999, independent of RuneFxData.HitCount.
        triggerList.Add(new SkillTrigger.SkillTrigger_Hit(triggerIndex++, skill,
            new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, 999, _dt.RuneFxData.Hit,
            new SkillEffect[] { }, _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

        skill.SetTriggers(triggerList.ToArray());

        skill.SkillPerf = new SkillPerfBase(skill);
        skillList.Add(skill);
        return skillList.ToArray();
    }

    public override void InitConfig()
    {
        _id = ID;
        // The BuffRuneData is created empty and passed to RuneSkillData unchanged.
        BuffRuneData buffRuneDt = new BuffRuneData();

        //规则及显示
        PointerDt pointerDt = new PointerDt(PointerType.Fly, 20, 30);
        RuneFxData runeFxData = new RuneFxData("", "109026_3_projectile", "", 0, 0, "Skill2");
        // The two projectiles' Hit triggers read this HitCount of 1. The burst passes its own 999
        // instead.
        runeFxData.HitCount = 1;

        _dt = new RuneSkillData(_id, buffRuneDt, FunctionType.Damage, DamageType.AttackPercent,
            1, 8, pointerDt, runeFxData);
        // IgnoreInitCd is set before registration, so the registered _dt already carries it.
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
