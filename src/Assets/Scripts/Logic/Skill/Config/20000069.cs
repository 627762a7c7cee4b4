/*
 * Defines the 20000069 damage skill as one sub-skill. InitConfig builds the RuneSkillData with
 * HitCount raised to 999 and registers it. GetFirstSkillBase turns that data into a trigger chain:
 * it locks movement, plays the delayed sound, the animation and the effect, and aims. On the
 * sub-skill's Notify broadcast it then checks colliders and applies hits, using _dt's damage type,
 * damage, hit count and buff list. GetFirstSkillBase depends on _dt, which is set only in
 * InitConfig.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000069 : SkillConfigBase_Abs
{
    public const string ID = "20000069";

    public Skill_20000069()
    {
    }

    //需要在子类重写
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> skillList = new List<SubSkillBase>();
        var skill = new SubSkillBase();
        // The sub-skill id is the skill id with "1" appended as text.
        skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        skill.SetSkillTarget(skillTarget);

        int triggerIndex = 1;
        // The collider check takes its target kind from RuneFxData.SkillTarget, the same value the
        // SkillTarget above uses, and passes 0.35f as its last argument. _dt.BuffList.ToArray()
        // copies the list when the sub-skill is built, so entries added to BuffList afterwards do
        // not appear in this Hit trigger's array.
        skill.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                true, true, true),
            new SkillTrigger_PlaySound(triggerIndex++, skill,
                new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound),
            new SkillTrigger_PlayAnimation(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                _dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(triggerIndex++, skill, new SkillTriggerCondition_Time(), true, false, default, true),
            new SkillTrigger_PlayFx(triggerIndex++, skill, new SkillTriggerCondition_Time(),
                _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 1, _dt.RuneFxData.FxScale, 0, true),
            new SkillTrigger_CheckCollider(triggerIndex++, skill, new SkillTriggerCondition_Broadcast(skill.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,
                new int[]
                {
                    (int) SkillFactionDefine.FactionType.Player_0, (int) SkillFactionDefine.FactionType.Monster_1G,
                    (int) SkillFactionDefine.FactionType.Monster_1P
                }
                , (SkillTargetEnum) _dt.RuneFxData.SkillTarget, 999, 0.35f),
            new SkillTrigger.SkillTrigger_Hit(triggerIndex++, skill, new SkillTriggerCondition_Broadcast(skill.Notify),
                _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(),
                _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot),
        });

        skill.SkillPerf = new SkillPerf_NextSkill(skill);
        skillList.Add(skill);


        return skillList;
    }

    public override void InitConfig()
    {
        _id = ID;

        //规则及显示
        PointerDt pointerDt = new PointerDt(PointerType.SelfArea, 2, 5);
        RuneFxData runeFxData = new RuneFxData("", "Orc_skill3", "", 0, 0, "Skill3", "0|-0.8|0");
        // HitCount is set after construction. The Hit trigger in GetFirstSkillBase receives it as
        // its hit count.
        runeFxData.HitCount = 999;

        // Null is passed where other configs pass a BuffRuneData, so no function buff is attached
        // to this skill's data.
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent,
            1, 3, pointerDt, runeFxData);
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
