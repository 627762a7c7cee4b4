/*
 * Defines a single-step rune skill that summons one monster, picked at random from three ids, half
 * a second after casting. InitConfig attaches an ImmuneDeBuff function buff aimed at the attacker
 * and registers the data. GetFirstSkillBase reads _dt and so depends on InitConfig having run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;
using Random = UnityEngine.Random;

public class Skill_20000056 : SkillTrigger.SkillConfigBase_Abs
{
    public const String ID = "20000056";
    public Skill_20000056() { }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var result = new List<SubSkillBase>();

        #region Start A
        SubSkillBase subSkill_StartA = new SubSkillBase();
        subSkill_StartA.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        // The target type is not fixed here. It comes from RuneFxData.SkillTarget, cast to
        // SkillTargetEnum.
        var skillTarget_StartA = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);//施法者自己
        subSkill_StartA.SetSkillTarget(skillTarget_StartA);

        var enemyId = new int[] { 1, 44, 48 };
        // With an int upper bound, Random.Range excludes that bound, so rn is 0, 1 or 2. The
        // monster is picked once per GetFirstSkillBase call, not each time the trigger fires.
        var rn = Random.Range(0, enemyId.Length);
        var orderId_StartA = 1;
        // Movement hold and aim start at time zero. The summon waits 0.5 s and uses the id chosen
        // above.
        subSkill_StartA.SetTriggers(
            new SkillTrigger_AttackMoveHolding(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), true, true, true),
            new SkillTrigger_AimTarget(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0f), true, true, 0f, true),
            new SkillTrigger_SummonMonster(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(0.5f), enemyId[rn], 1f)
            );
        subSkill_StartA.SkillPerf = new SkillPerf_NextSkill(subSkill_StartA);
        #endregion

        result.Add(subSkill_StartA);
        return result;
    }
    
    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        //添加免控
        buffRune.SetFunctionBuff(new SkillEffect[] {
            new SkillEffect(){
                // The buff id is the skill id joined to "_23" with an underscore, which gives
                // "20000056_23".
                skillId = _id + "_"+23,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.ImmuneDeBuff,
                effectInterval = -1,
                effectTime = -1,
                buffProbability = 100,
                FxName = String.Empty,
                SuperpositionMax = 1
            }
        });
        PointerDt pointDt = new PointerDt(PointerType.Appoint, 10, 100);
        RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0f, "raise_dead", "0|0|0", 0, 1f);

        // buffRune, which now holds the ImmuneDeBuff effect, becomes part of _dt here before
        // registration.
        _dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.AttackPercent, 1f, 3, pointDt, runeFxData);

        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
    
}
