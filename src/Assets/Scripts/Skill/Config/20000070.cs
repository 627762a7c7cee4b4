/*
 * Defines skill 20000070 as a two-stage attack. GetFirstSkillBase builds one sub-skill that plays
 * the delayed sound and animation, locks movement and aims. It launches a projectile effect at the
 * StartAttack event, starts a curve drop on its Notify broadcast, and releases movement after
 * EndAttack. Its SkillPerfFly_NextSkill holds the six sub-skills from GetNextSkill. Each of those
 * flies in a line in its own direction and checks colliders and hits on its Notify broadcast. Both
 * methods read _dt, which InitConfig sets and registers, so InitConfig must run first.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000070 : SkillConfigBase_Abs
{
    public const string ID = "20000070";

    public Skill_20000070()
    {
    }

    //需要在子类重写
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        int triggerIndex = 1;
        var skill = new SubSkillBase();
        // Suffix _1 names the first stage. All six sub-skills from GetNextSkill share suffix _2.
        skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "_1");

        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        skill.SetSkillTarget(skillTarget);

        // Triggers are gathered in a list and turned into an array once. triggerIndex increments
        // as each trigger is constructed, so the indices run 1 to 8 in the order the triggers are
        // added.
        List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
        triggerList.Add(new SkillTrigger_PlaySound(triggerIndex++, skill,
            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
        triggerList.Add(new SkillTrigger_PlayAnimation(triggerIndex++, skill,
            new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Animation));

        triggerList.Add(new SkillTrigger_AttackMoveHolding(triggerIndex++, skill, new SkillTriggerCondition_Time(),
            true, true, true));
        triggerList.Add(new SkillTrigger_AimTarget(triggerIndex++, skill, new SkillTriggerCondition_Time(), true, false, 0, true));
        // This PlayFx uses literal values ("0|1|2.3" and 1) instead of _dt fields for its position
        // string and scale.
        triggerList.Add(new SkillTrigger_PlayFx(triggerIndex++, skill,
            new SkillTriggerCondition_AnimaFinish(skill.Ctrl, DataScript.StartAttack),
            _dt.RuneFxData.Projectile,
            "0|1|2.3", false, 0, 1, 0, true));

        triggerList.Add(new SkillTrigger_CurveDrop(triggerIndex++, skill, new SkillTriggerCondition_Broadcast(skill.Notify)));
        triggerList.Add(new SkillTrigger_EndTriggerForAni(triggerIndex++, skill,
            new SkillTriggerCondition_Time(), DataScript.EndAttack));
        triggerList.Add(new SkillTrigger_AttackMoveHolding(triggerIndex++, skill,
            new SkillTriggerCondition_AnimaFinish(skill.Ctrl, DataScript.EndAttack), false, false, true));

        skill.SetTriggers(triggerList.ToArray());

        // The cast on the next line depends on this assignment. SetNextSkill is reached through
        // SkillPerfFly_NextSkill, so SkillPerf must hold that type, or the cast throws
        // InvalidCastException. GetNextSkill is called here, so a new set of six sub-skills and a
        // new random offset are made each time GetFirstSkillBase runs.
        skill.SkillPerf = new SkillPerfFly_NextSkill(skill, "109057_3_1");
        ((SkillPerfFly_NextSkill)skill.SkillPerf).SetNextSkill(GetNextSkill(ctrl));
        skillList.Add(skill);


        return skillList;
    }


    /// <summary>
    /// Builds the six second-stage sub-skills, spread evenly around the up axis. One random offset
    /// is drawn per call, before the loop, and shared by all six. The gap between neighbours stays
    /// at 360 / 6f = 60 while the whole set turns by the offset.
    /// </summary>
    public SubSkillBase[] GetNextSkill(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        float degree = RandomTool.Range(0, 60);
        for (int i = 0; i < 6; i++)
        {
            // This constructor is called with false, unlike the first stage's parameterless one.
            SubSkillBase skill = new SubSkillBase(false);
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "_2");
            // The up-axis value is i * 60 plus the offset. With an offset of 15, the six values
            // are 15, 75, 135, 195, 255 and 315.
            var skillTarget = new SkillTarget(Vector3.up * (i * 360 / 6f + degree), Vector3.zero, "0",
                (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(skillTarget);
            skill.SetSkillTarget(skillTarget);
            List<SkillTriggerBase> triggerList = new List<SkillTriggerBase>();
            // Numbering starts at 0 here. triggerIndex is local to the loop body, so each of the
            // six chains runs from 0 to 4.
            int triggerIndex = 0;
            triggerList.Add(new SkillTrigger_EndTriggerForTime(triggerIndex++, skill,
                new SkillTriggerCondition_Time(), 0));
            triggerList.Add(new SkillTrigger_PlayFx(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                "109057_3", "0|1|0", false, 0, 1, 0, false));
            triggerList.Add(new SkillTrigger_Fly(triggerIndex++, skill, new SkillTriggerCondition_Broadcast(skill.Notify),
                FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance)));
            triggerList.Add(new SkillTrigger_CheckCollider(triggerIndex++, skill,
                new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                new int[]
                {
                    (int) SkillFactionDefine.FactionType.Player_0, (int) SkillFactionDefine.FactionType.Monster_1G,
                    (int) SkillFactionDefine.FactionType.Monster_1P
                }
                , (SkillTargetEnum) _dt.RuneFxData.SkillTarget, 999));
            // These Hit triggers pass an empty effect array, not _dt.BuffList. The hit count is
            // still taken from RuneFxData.HitCount.
            triggerList.Add(new SkillTrigger.SkillTrigger_Hit(triggerIndex++, skill,
                new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount,
                _dt.RuneFxData.Hit, new SkillEffect[] { }, _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            skill.SetTriggers(triggerList.ToArray());

            // These sub-skills get a plain SkillPerfBase, and SetNextSkill is never called for
            // them.
            skill.SkillPerf = new SkillPerfBase(skill);
            skillList.Add(skill);
        }


        return skillList.ToArray();
    }

    public override void InitConfig()
    {
        _id = ID;
        // The BuffRuneData is created empty and passed to RuneSkillData unchanged.
        BuffRuneData buffRuneDt = new BuffRuneData();

        //规则及显示
        PointerDt pointerDt = new PointerDt(PointerType.Fly, 20, 30);
        RuneFxData runeFxData = new RuneFxData("", "109057_3", "", 0, 0, "Skill2");
        // HitCount 999 is read only by the Hit triggers of the six second-stage sub-skills,
        // because the first stage builds no Hit trigger.
        runeFxData.HitCount = 999;

        _dt = new RuneSkillData(_id, buffRuneDt, FunctionType.Damage, DamageType.AttackPercent,
            1, 4, pointerDt, runeFxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
