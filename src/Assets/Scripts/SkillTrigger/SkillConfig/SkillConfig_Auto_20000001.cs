/*
 * Configures skill 20000001, a straight-line charge. InitConfig builds the RuneSkillData in _dt
 * with two attacker buffs, SpeedUp 1.5 and immunity to movement-limiting buffs, and registers it
 * under its id in ParseSkillTxt. GetFirstSkillBase reads _dt to build one sub-skill. Its triggers
 * hold movement, play sound and animation, and aim. Once the StartAttack animation finishes, they
 * spawn the projectile effect and charge over _dt.Distance.
 */
using System.Collections.Generic;
using DG.Tweening;
using SkillTrigger;
using UnityEngine;

/// <summary>
/// 直线冲锋-带短暂停滞
/// </summary>
public class SkillConfig_ChongFeng : SkillConfigBase_Abs
{
    public const string ID = "20000001";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstSkills = new List<SubSkillBase>();
        SubSkillBase subSkill = new SubSkillBase();
        subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        subSkill.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum) _dt.RuneFxData.SkillTarget));

        // index numbers the triggers 1 to 6 in list order, so every trigger of this sub-skill gets
        // a distinct id.
        int index = 1;
        // The effect and the charge share the StartAttack animation-finish condition, so they
        // start together. The other triggers run on timers at 0, except the sound, which waits
        // FxDelay.
        subSkill.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(index++, subSkill, new SkillTriggerCondition_Time(0), false),
            new SkillTrigger_PlaySound(index++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                _dt.RuneFxData.FxSound),
            new SkillTrigger_PlayAnimation(index++, subSkill, new SkillTriggerCondition_Time(0),
                _dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(index++, subSkill, new SkillTriggerCondition_Time(0), true),
            new SkillTrigger_PlayFx(index++, subSkill, new SkillTriggerCondition_AnimaFinish(subSkill.Ctrl, "StartAttack"),
                _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, true, 0, _dt.FxScale),
            new SkillTrigger_Charge(index++, subSkill, new SkillTriggerCondition_AnimaFinish(subSkill.Ctrl, "StartAttack"),
                _dt.Distance)
        });
        subSkill.SkillPerf = new SkillPerf_NextSkill(subSkill);

        SubSkillBase subSkill2 = new SubSkillBase();
        subSkill2.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
        subSkill2.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));

        firstSkills.Add(subSkill);
        return firstSkills;
    }

    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        // Both buffs target the attacker, use probability 100, and pass -1 for effectTime and
        // effectInterval.
        buffRune.SetFunctionBuff(new SkillEffect
            {
                skillId = _id + "_" + (int) SkillEffectType.SpeedUp,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.SpeedUp,
                effectTime = -1,
                effectInterval = -1,
                effectDis = 0,
                damageType = DamageType.Fixed,
                effectValue = 1.5f,
                buffProbability = 100,
                FxName = string.Empty,
                SuperpositionMax = 1,
            },
            new SkillEffect
            {
                skillId = _id + "_" + (int) SkillEffectType.ImmuneLimitMoveBuff,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.ImmuneLimitMoveBuff,
                effectInterval = -1,
                effectTime = -1,
                buffProbability = 100,
                FxName = string.Empty,
                SuperpositionMax = 1
            });
        var pointerDt = new PointerDt(PointerType.Appoint, 8, 40);
        var fxDt = new RuneFxData("", "Skeleton_skill2", "", 1, 0, "Skill1_Ready", "0|0|-0.5");
        // Sets damage 1 of type AttackPercent and cooldown 4. The constructor also copies the
        // pointer's Distance into Distance, which the charge trigger reads.
        _dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.AttackPercent, 1, 4, pointerDt, fxDt );
        // Dictionary.Add on the shared RuneSkillDic throws when the id is already present, so
        // InitConfig may run only once for this id.
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
