/*
 * Configures skill 20000003, a monster barrage. Its single sub-skill holds movement, plays a sound
 * after FxDelay, and summons using the ids parsed from the caster monster's Extend field. It also
 * passes 0.3, ShotType.Sequence and 90 to the summon. InitConfig sets _dt and registers the id,
 * and the builder reads _dt.
 */
using System.Collections.Generic;
using DG.Tweening;
using SkillTrigger;
using UnityEngine;

/// <summary>
/// 弹幕发射
/// </summary>
public class SkillConfig_GuaiWuDanMu : SkillConfigBase_Abs
{
    public const string ID = "20000003";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstSkills = new List<SubSkillBase>();

        SubSkillBase subSkill = new SubSkillBase();
        subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        subSkill.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum) _dt.RuneFxData.SkillTarget));

        int index = 1;
        subSkill.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(index++, subSkill, new SkillTriggerCondition_Time(0)),
            new SkillTrigger_PlaySound(index++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                _dt.RuneFxData.FxSound),
            new SkillTrigger_Summon(index++, subSkill, new SkillTriggerConditionBase(),
                GetSummonParam(ctrl.ppData.MonsterId), 0.3f, SkillTrigger_Summon.ShotType.Sequence, 90),

        });
        subSkill.SkillPerf = new SkillPerf_NextSkill(subSkill);

        firstSkills.Add(subSkill);
        return firstSkills;
    }

    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        var pointerDt = new PointerDt(PointerType.Appoint, 2, 100);
        var fxDt = new RuneFxData("Jump_001", "", "", 0, 0, "2", "0|0|0");

        _dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.AttackPercent, 1, 5, pointerDt, fxDt);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }

    /// <summary>
    /// Looks up the monster by id and splits its Extend string on '|' into ints; for example,
    /// "1001|1002" gives {1001, 1002}. Returns null when no monster is found, and the Summon
    /// trigger receives that null unchanged.
    /// </summary>
    public int[] GetSummonParam(int parentId)
    {
        var GuaiWuData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
        if (GuaiWuData != null)
            return ValueParseTool.ToInts(GuaiWuData.Extend, '|');
        return null;
    }
}
