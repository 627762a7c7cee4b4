/*
 * Builds a jump attack in two chained stages. The main sub-skill plays the configured animation,
 * jumps while ignoring terrain when "StartAni" fires, and ends on "EndAni". The second sub-skill
 * holds the attacker, plays an effect, ends on "EndAttack", and deals damage through a collider
 * check and hit on its Notify broadcast. Only the main sub-skill is returned; the second is
 * reached through the main sub-skill's SkillPerf. InitConfig must run before GetFirstSkillBase,
 * which reads _dt.
 */
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000049 : SkillConfigBase_Abs
{
    public const string ID = "20000049";
    public Skill_20000049() { }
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
            new SkillTrigger_PlayAnimation(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
            new SkillTrigger_EndTriggerForAni(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), "EndAni", true),
            new SkillTrigger_JumpIgnoreTerrain2(triggerIndex++, mainSSB, new SkillTriggerCondition_AnimaFinish(mainSSB.Ctrl, "StartAni"), 0, 0.5f, 12),
        });
        mainSSB.SkillPerf = new SkillPerf_NextSkill(mainSSB);
        // The second stage uses the suffix "2", and the main stage uses "1".
        var end = new SubSkillBase();
        end.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
        var skillTarget2 = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        end.SetSkillTarget(skillTarget2);
        // Reset so the second stage numbers its own triggers from 1.
        triggerIndex = 1;
        end.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, end, new SkillTriggerCondition_Time(0), true, true),
            new SkillTrigger_PlayFxInSelfRotation(triggerIndex++, end, new SkillTriggerCondition_Time(0), "GruntMan_attack3", 
                2, Vector3.zero, true, true),
            new SkillTrigger_EndTriggerForAni(triggerIndex++, end, new SkillTriggerCondition_Time(0), "EndAttack", true),
            new SkillTrigger_CheckCollider(triggerIndex++, end, new SkillTriggerCondition_Broadcast(end.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)LayerMaskType.Role,
                    (int)LayerMaskType.SelfRole, (int)LayerMaskType.SelfTrigger }, SkillTargetEnum.Enemy, 999, 0.5f, false),
            new SkillTrigger_Hit(triggerIndex++, end, new SkillTriggerCondition_Broadcast(end.Notify),
                DamageType.AttackPercent, 1f, 999, _dt.RuneFxData.Hit, new SkillEffect[0]),
        });
        end.SkillPerf = new SkillPerf_NextSkill(end);
        // The landing stage becomes the main stage's next skill instead of being added to the
        // list, so callers get a one-item list. This call must come after mainSSB.SkillPerf is
        // assigned. If SkillPerf were replaced afterwards, the new performer would not have this
        // link.
        mainSSB.SkillPerf.SetNextSkill(end);
        _list_SubSkillBase.Add(mainSSB);
        return _list_SubSkillBase;
    }
    public override void InitConfig()
    {
        this._id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        buffRuneData.SetFunctionBuff(new SkillEffect[]{new SkillEffect
            {
                // The buff id comes out as "20000049_23".
                skillId = _id + "_" + (int)23,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.ImmuneDeBuff,
                effectInterval = -1, effectTime = -1, buffProbability = 100, FxName = string.Empty, SuperpositionMax = 1,
            } });
        PointerDt pointerDt = new PointerDt(PointerType.SelfArea, 10, 100);
        // The effect data names "jump". It is the animation the main stage plays through
        // RuneFxData.Animation.
        RuneFxData fxData = new RuneFxData("", "", "", 0, 0, "jump", "0|0|0");
        this._dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent, 1, 2, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
