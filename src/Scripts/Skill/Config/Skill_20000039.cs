/*
 * Defines skill 20000039 as one sub-skill that holds movement, plays the rune animation, aims, and
 * spawns an effect in self rotation 0.6 seconds in. The same stage checks colliders and deals hits
 * through its Notify broadcast. InitConfig builds and registers _dt the same way as the other
 * configs do, and GetFirstSkillBase reads _dt, so it must be called after InitConfig.
 */
using System.Collections.Generic;
using UnityEngine;
using static SkillTrigger.ParseSkillTxt;

public class Skill_20000039 : SkillTrigger.SkillConfigBase_Abs
{
    public const string ID = "20000039";
    public Skill_20000039() { }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> result = new List<SubSkillBase>();

        #region anima
        SubSkillBase subSkill_001 = new SubSkillBase();
        subSkill_001.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        SkillTarget att_skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
        subSkill_001.SetSkillTarget(att_skillTarget);
        int flag_sub1 = 1;
        // The self-rotation effect is listed second but waits 0.6 seconds while the other timed
        // triggers use 0, so list position sets its number (2) but not when it fires. This
        // collider check passes 0.3 where the projectile stages in the other configs pass 0.
        subSkill_001.SetTriggers(
                new SkillTrigger_AttackMoveHolding(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f), true, true, true),
                new SkillTrigger_PlayFxInSelfRotation(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0.6f), "Swordman_001", 0.75f, new Vector3(0, 1.5f, 0), true, true),
                new SkillTrigger_PlayAnimation(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f), _dt.RuneFxData.Animation),
                new SkillTrigger_EndTriggerForAni(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", true),
                new SkillTrigger_AimTarget(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f)),
                new SkillTrigger_CheckCollider(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_001.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0.3f, false),
                new SkillTrigger.SkillTrigger_Hit(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_001.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit)
            );
        subSkill_001.SkillPerf = new SkillPerf_NextSkill(subSkill_001);
        #endregion

        result.Add(subSkill_001);
        return result;
    }

    public override void InitConfig()
    {
        // Builds the same immune-debuff buff ("20000039_23") and pointer data as 20000038.
        _id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        SkillEffect fu1 = new SkillEffect
        {
            skillId = _id + "_" + 23,
            buffTarget = SkillEffect.BuffTargetType.Atker,
            effectType = SkillEffectType.ImmuneDeBuff,
            effectInterval = -1f,
            effectTime = -1,
            buffProbability = 100,
            FxName = string.Empty,
            SuperpositionMax = 1

        };

        buffRuneData.SetFunctionBuff(fu1);
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 10, 100);
        // The last string here is attack_1_before, and RuneSkillData below receives 5 where
        // 20000038 passes 2.
        RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0, "attack_1_before");
        _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent, 1, 5, pointerDt, runeFxData);
        _dt.IgnoreInitCd = true;
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }
}
