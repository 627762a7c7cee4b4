/*
 * Defines a two-step rune skill in which sub-skill B launches a flying "Spider_attack" effect that
 * hits enemies along its path. InitConfig fills _dt, sets its hit count and registers it;
 * GetFirstSkillBase reads those values, so it depends on InitConfig having run. Sub-skill A holds
 * movement, plays "Cast Spell" and aims.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000055 : SkillTrigger.SkillConfigBase_Abs
{
    public const String ID = "20000055";
    public Skill_20000055() { }

    /// <summary>
    /// Returns A then B, with ids ending in "1" and "2".
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var result = new List<SubSkillBase>();

        #region Start A
        SubSkillBase subSkill_StartA = new SubSkillBase();
        // The sub-skill is bound to ctrl and carries the skill id with "1" appended.
        subSkill_StartA.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        var skillTarget_StartA = new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false);
        subSkill_StartA.SetSkillTarget(skillTarget_StartA);

        var orderId_StartA = 1;
        subSkill_StartA.SetTriggers(
            new SkillTrigger_AttackMoveHolding(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), true, true, true),
            new SkillTrigger_PlayAnimation(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), "Cast Spell"),
            new SkillTrigger_EndTriggerForAni(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), "EndAttack", true),
            new SkillTrigger_AimTarget(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), true, false, 0f, true)
            );
        subSkill_StartA.SkillPerf = new SkillPerf_NextSkill(subSkill_StartA);
        #endregion

        #region Start B
        SubSkillBase subSkill_StartB = new SubSkillBase();
        subSkill_StartB.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
        subSkill_StartB.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false));

        var orderId_StartB = 1;
        // The effect and the Fly trigger both wait for "StartAttack" to finish, so the projectile
        // effect and its line flight begin on the same event. The collider check and the hit wait
        // on Notify. The Hit trigger reads _dt.RuneFxData.HitCount when this list is built, so it
        // receives the 1 that InitConfig assigned.
        subSkill_StartB.SetTriggers(
            new SkillTrigger_PlayFx(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_AnimaFinish(subSkill_StartB.Ctrl, "StartAttack"), "Spider_attack", "0|0.5|0", false, 6f, 1f, 0f, true),
            new SkillTrigger_Fly(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_AnimaFinish(subSkill_StartB.Ctrl, "StartAttack"), FlyType.Line, new FlyAction.FlyParam(15f, 40), 0f, false, true),//免疫地形
            new SkillTrigger_CheckCollider(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_Broadcast(subSkill_StartB.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999
                , 0f, false),
            new SkillTrigger_Hit(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_Broadcast(subSkill_StartB.Notify), DamageType.AttackPercent, 1f, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, new SkillEffect[0], "", BodyBips.BodyEffectRoot),
            new SkillTrigger_EndTriggerForAni(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        // Unlike the Bee and Flower skills, B ends with plain SkillPerf_NextSkill rather than
        // SkillPerf_NextSkillKillReady.
        subSkill_StartB.SkillPerf = new SkillPerf_NextSkill(subSkill_StartB);
        #endregion

        result.Add(subSkill_StartA);
        result.Add(subSkill_StartB);
        return result;
    }
    
    /// <summary>
    /// Builds and registers _dt. The hit count is assigned after _dt exists, so it is in place
    /// before GetFirstSkillBase reads it.
    /// </summary>
    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        PointerDt pointDt = new PointerDt(PointerType.Appoint, 15f, 100);
        RuneFxData runeFxData = new RuneFxData("", "", "Spider_attack_hit", 0, 0f, "Cast Spell", "0|0|0", 0, 1f);

        _dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.AttackPercent, 1f, 4, pointDt, runeFxData);

        // This is set through _dt after construction and before registration, so the registered
        // data carries HitCount 1.
        _dt.RuneFxData.HitCount = 1;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
