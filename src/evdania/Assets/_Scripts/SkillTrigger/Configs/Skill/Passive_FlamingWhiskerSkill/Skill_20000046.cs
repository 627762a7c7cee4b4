/*
 * Builds a self-buff skill with a single sub-skill. The sub-skill holds the attacker, plays the
 * configured sound after RuneFxData.FxDelay, plays the animation and aims at the target. From time
 * 0 it changes the attacker's size using 0.8 and 1.3. When the "AddBuff" animation event fires, it
 * gives the attacker a speed-up buff. GetFirstSkillBase reads _dt, so InitConfig must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000046 : SkillConfigBase_Abs
{
    public const string ID = "20000046";
    public Skill_20000046() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> _list_SubSkillBase = new List<SubSkillBase>();
        var mainSSB = new SubSkillBase();
        mainSSB.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        var skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
        mainSSB.SetSkillTarget(skillTarget);
        var triggerIndex = 1;
        // The speed-up buff goes on the attacker with value 4, time and interval of -1,
        // probability 100 and at most one stack. It is created here so the AddBuff trigger can
        // take it in a new list.
        var buff = new SkillEffect
        {
            buffTarget = SkillEffect.BuffTargetType.Atker, effectType = SkillEffectType.SpeedUp,
            effectTime = -1, effectInterval = -1, effectValue = 4, buffProbability = 100, SuperpositionMax = 1, FxName = string.Empty,
        };
        mainSSB.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), true, true),
            new SkillTrigger_PlaySound(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayAnimation(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(triggerIndex++, mainSSB, new SkillTriggerCondition_Time(0), true, true),
            new SkillTrigger_AimTarget(triggerIndex++, mainSSB, new SkillTriggerCondition_AnimaFinish(mainSSB.Ctrl, "StartAttack"), true),
            new SkillTrigger_Aim(triggerIndex++, mainSSB, new SkillTriggerCondition_AnimaFinish(mainSSB.Ctrl, "StartAttack")),
            new SkillTrigger_ChangeBigger(++triggerIndex, mainSSB, new SkillTriggerCondition_Time(0), 0.8f, 1.3f),
            new SkillTrigger_AddBuff(triggerIndex++, mainSSB, new SkillTriggerCondition_AnimaFinish(mainSSB.Ctrl, "AddBuff"), new List<SkillEffect>(){ buff}, true),
        });
        // This sub-skill gets the plain SkillPerfBase, not a next-skill performer.
        mainSSB.SkillPerf = new SkillPerfBase(mainSSB);
        _list_SubSkillBase.Add(mainSSB);
        return _list_SubSkillBase;
    }
    public override void InitConfig()
    {
        this._id = ID;
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 100, 9999);
        RuneFxData fxData = new RuneFxData("", "", "", 0, 0, "Scream", "0|0|0");
        fxData.HitCount = 1;
        BuffRuneData buffRuneData = new BuffRuneData();
        this._dt = new RuneSkillData(_id, buffRuneData,
            FunctionType.Function, DamageType.AttackPercent, 0, 1000000000, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
