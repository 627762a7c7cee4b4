/*
 * Defines skill 20000072 as a single sub-skill. InitConfig builds and registers its RuneSkillData,
 * and GetFirstSkillBase reads that data to build one trigger chain. On time conditions the chain
 * locks movement, plays the sound and animation, runs SkillTrigger_DiveInOrOut with true and the
 * character's layer, plays the effect and aims. InitConfig must run before GetFirstSkillBase,
 * because _dt comes only from it.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000072 : SkillConfigBase_Abs
{
    public const string ID = "20000072";

    public Skill_20000072()
    {
    }

    //需要在子类重写
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        var skill = new SubSkillBase();
        skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        skill.SetSkillTarget(skillTarget);

        int triggerIndex = 1;
        // The layer is read from the character's GameObject when this method runs and stored in
        // the trigger as an int, so a later layer change on the character does not reach it.
        // PlayFx passes default and 0.4f positionally, then FxScale, and names relativeOffset, so
        // the parameters in between keep their defaults.
        skill.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                true, true, true),
            new SkillTrigger_PlaySound(triggerIndex++, skill,
                new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound),
            new SkillTrigger_PlayAnimation(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                _dt.RuneFxData.Animation),
            new SkillTrigger_DiveInOrOut(triggerIndex++, skill, new SkillTriggerCondition_Time(), true,((Component) ctrl).gameObject.layer),
            new SkillTrigger_PlayFx(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                _dt.RuneFxData.Projectile,
                _dt.RuneFxData.Position, default, 0.4f, _dt.RuneFxData.FxScale, relativeOffset:true),
            new SkillTrigger_AimTarget(triggerIndex++, skill, new SkillTriggerCondition_Time(), true, false, default, true),
        });

        skill.SkillPerf = new SkillPerf_NextSkill(skill);
        skillList.Add(skill);


        return skillList;
    }

    public override void InitConfig()
    {
        _id = ID;
        PointerDt pointerDt = new PointerDt(PointerType.SelfArea, 2, 999);
        RuneFxData runeFxData = new RuneFxData("", "109057_1_2", "", 0, 0, "GroundBreakThrough", "0|-0.2|0");
        // HitCount is raised to 999 after construction. This skill's chain builds no Hit trigger
        // that reads it.
        runeFxData.HitCount = 999;

        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent,
            1, 8, pointerDt, runeFxData);
        // Registration follows construction of _dt, so RuneSkillDic and AddConfig both see the
        // finished data under ID.
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
