/*
 * Defines a three-step rune skill and registers it with ParseSkillTxt. InitConfig has to run
 * before GetFirstSkillBase because the builder reads the _dt that InitConfig assigns. Sub-skill A
 * holds movement, plays "Bite Attack" and aims at an enemy. Sub-skill B plays an effect at the
 * target's position and then detects and hits enemies. Sub-skill C plays a cast effect at the
 * attacker's position and ends.
 */
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000054 : SkillTrigger.SkillConfigBase_Abs
{
    public const string ID = "20000054";

    public Skill_20000054() { }

    /// <summary>
    /// Returns sub-skills A, B and C in that order. Their ids are the skill id with "1", "2" and
    /// "3" appended.
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var result = new List<SubSkillBase>();

        #region Start A
        SubSkillBase subSkill_StartA = new SubSkillBase();
        subSkill_StartA.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        var skillTarget_StartA = new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false);
        subSkill_StartA.SetSkillTarget(skillTarget_StartA);

        // Each sub-skill has its own counter starting at 1, so order ids repeat across sub-skills
        // but are unique within each one.
        var orderId_StartA = 1;
        subSkill_StartA.SetTriggers(
            new SkillTrigger_AttackMoveHolding(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), true, true, true),
            new SkillTrigger_PlayAnimation(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), "Bite Attack"),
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
        // B's effect is placed at the target's position, raised by 0.3 on y, once "StartAttack"
        // finishes. The collider check and the hit wait on the Notify broadcast, and B stops with
        // "EndAttack" at time zero.
        subSkill_StartB.SetTriggers(
            new SkillTrigger_PlayFxAtTargetIdPos(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_AnimaFinish(subSkill_StartB.Ctrl, "StartAttack"), "Flower_attack", "0|0.3|0", false, 1.3f, 1f, 0f, false),
            new SkillTrigger_CheckCollider(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_Broadcast(subSkill_StartB.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 1f, false),
            new SkillTrigger_Hit(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_Broadcast(subSkill_StartB.Notify), DamageType.AttackPercent, 1f, 999, _dt.RuneFxData.Hit, new SkillEffect[0], "", BodyBips.BodyEffectRoot),
            new SkillTrigger_EndTriggerForAni(orderId_StartB++, subSkill_StartB, new SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        // Only B uses SkillPerf_NextSkillKillReady. A and C both end with SkillPerf_NextSkill.
        subSkill_StartB.SkillPerf = new SkillPerf_NextSkillKillReady(subSkill_StartB);
        #endregion

        #region Start C
        // C has no collider or hit trigger, so this step only shows the cast effect.
        SubSkillBase subSkill_StartC = new SubSkillBase();
        subSkill_StartC.Init(ctrl, _dt.SkillId, _dt.SkillId + "3");
        subSkill_StartC.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false));

        var orderId_StartC = 1;
        // The effect is offset 0.15 up from the attack position with a scale of Vector3.one. The
        // end trigger also fires at time zero, and it passes false where A's passes true.
        subSkill_StartC.SetTriggers(
            new SkillTrigger_PlayFxAtAtkPos(orderId_StartC++, subSkill_StartC, new SkillTriggerCondition_Time(0f), "Flower_attack_cast", 0.8f, new Vector3(0, 0.15f, 0), false, true, Vector3.one, false),
            new SkillTrigger_EndTriggerForAni(orderId_StartC++, subSkill_StartC, new SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_StartC.SkillPerf = new SkillPerf_NextSkill(subSkill_StartC);        
        #endregion

        // The list is built in the same A, B, C order as the "1", "2", "3" id suffixes.
        result.Add(subSkill_StartA);
        result.Add(subSkill_StartB);
        result.Add(subSkill_StartC);
        return result;
    }

    /// <summary>
    /// Same registration sequence as the other rune skills in this folder. _dt is built from local
    /// data and then stored under _id in both ParseSkillTxt collections.
    /// </summary>
    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        PointerDt pointDt = new PointerDt(PointerType.Appoint, 10f, 100);
        RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0f, "Cast Spell", "0|0|0", 0, 1f);

        _dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.AttackPercent, 1f, 4, pointDt, runeFxData);
        
        // _dt is registered before the config, both keyed by _id.
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
