/*
 * Builds a single-stage melee attack with one sub-skill. From time 0 the sub-skill holds the
 * attacker, plays an effect that turns with the attacker, plays the configured animation and aims.
 * It ends on the "EndAttack" animation event. Damage comes from the collider check and the hit,
 * which both wait for broadcasts on the sub-skill's Notify. InitConfig gives the attacker debuff
 * immunity and must run before GetFirstSkillBase, which reads _dt.
 */
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000047 : SkillConfigBase_Abs
{
    public const string ID = "20000047";
    public Skill_20000047() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> _list_SubSkillBase = new List<SubSkillBase>();
        var mainSSB = new SubSkillBase();
        mainSSB.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        mainSSB.SetSkillTarget(skillTarget);
        var triggerIndex = 1;
        mainSSB.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), true, true),
            new SkillTrigger_PlayFxInSelfRotation(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), "GruntMan_attack1",
                1.1f, Vector3.zero, true, true),
            new SkillTrigger_PlayAnimation(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
            new SkillTrigger_EndTriggerForAni(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), "EndAttack", true),

            new SkillTrigger_AimTarget(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), true),
            new SkillTrigger_CheckCollider(triggerIndex++, mainSSB, new SkillTriggerCondition_Broadcast(mainSSB.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)LayerMaskType.Role, 
                (int)LayerMaskType.SelfRole, (int)LayerMaskType.SelfTrigger }, SkillTargetEnum.Enemy, 999, 0.75f, false),
            new SkillTrigger_Hit(triggerIndex++, mainSSB, new SkillTriggerCondition_Broadcast(mainSSB.Notify),
                DamageType.AttackPercent, 1f, 999, _dt.RuneFxData.Hit, new SkillEffect[0]),
        });
        mainSSB.SkillPerf = new SkillPerf_NextSkill(mainSSB);
        _list_SubSkillBase.Add(mainSSB);
        return _list_SubSkillBase;
    }
    public override void InitConfig()
    {
        this._id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        buffRuneData.SetFunctionBuff(new SkillEffect[]{new SkillEffect
            {
                // The buff id comes out as "20000047_23".
                skillId = _id + "_" + (int)23,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.ImmuneDeBuff,
                effectInterval = -1, effectTime = -1, buffProbability = 100, FxName = string.Empty, SuperpositionMax = 1,
            } });
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 10, 100);
        // The effect data names "attack_1". GetFirstSkillBase plays that animation through
        // RuneFxData.Animation.
        RuneFxData fxData = new RuneFxData("", "", "", 0, 0, "attack_1", "0|0|0");
        this._dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent, 1, 5, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
