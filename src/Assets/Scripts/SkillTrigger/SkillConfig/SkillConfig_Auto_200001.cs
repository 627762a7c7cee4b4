/*
 * Configures skill 200001, death split, as a passive. InitConfig registers the skill data and adds
 * a PassiveSkillConfig entry that binds it to ConditionType.BeKillByPlayer. The built sub-skill
 * has no use limits and plays its sound and cast effect after FxDelay. When its Notify broadcasts,
 * it runs a Division trigger with 2 and the ids from the caster monster's Extend field.
 */
using System.Collections.Generic;
using DG.Tweening;
using SkillTrigger;
using UnityEngine;

/// <summary>
/// 死亡分裂
/// </summary>
public class SkillConfig_SiWangFenLie : SkillConfigBase_Abs
{
    public const string ID = "200001";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstSkills = new List<SubSkillBase>();
        SubSkillBase subSkill = new SubSkillBase();
        subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "_1");
        subSkill.SetUseLimits(SubSkillBase.UseLimits.None);
        subSkill.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget));

        int index = 1;
        subSkill.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(index++, subSkill, new SkillTriggerCondition_Time(0.0f)),
            new SkillTrigger_PlaySound(index++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                _dt.RuneFxData.FxSound),
            new SkillTrigger_PlayFx(index++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                _dt.RuneFxData.Cast, _dt.RuneFxData.Position, false, 0, _dt.FxScale),
            new SkillTrigger_Division(index++, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), GetDivisionParam(ctrl.ppData.MonsterId), 2),
        });
        subSkill.SkillPerf = new SkillPerfBase(subSkill);

        firstSkills.Add(subSkill);
        return firstSkills;
    }

    public override void InitConfig()
    {
        _id = ID;

        var buffRune = new BuffRuneData();
        var pointerDt = new PointerDt(PointerType.SelfArea, 400, 0.5f );
        var fxDt = new RuneFxData("109021", "", "", 0.5f, 0,"", "0|0|0", 1);

        _dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.AttackPercent, 0, 0, pointerDt, fxDt);

        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
        // This Add throws when the id is already in Dic, so this passive can be registered only
        // once.
        ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id,
            new PassiveSkillConfig.PassiveConfigItem(ConditionType.BeKillByPlayer, new SkillTriggerConditionBase(),
                _id));
    }

    /// <summary>
    /// Same lookup as the barrage skill: the monster's Extend string split on '|' into ints, or
    /// null when no monster matches the id.
    /// </summary>
    public int[] GetDivisionParam(int parentId)
    {
        var GuaiWuData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
        if (GuaiWuData != null)
            return ValueParseTool.ToInts(GuaiWuData.Extend, '|');
        return null;
    }
}
