/*
 * Defines two passive rune configs whose parameters come from the owning monster's table row.
 * SkillConfig_BuffAttach registers on ConditionType.Reborn and builds a sub-skill that checks
 * distance and then eats buffs using float parameters. SkillConfig_BuffDrop registers on
 * ConditionType.BeKillByPlayer and builds a single division trigger using integer parameters. Both
 * parse monster.Extend with '|' as the separator and pass null when no row matches the id. Each
 * InitConfig registers its id in RuneSkillDic, AddConfig and PassiveSkillConfig.Dic, and must run
 * before GetFirstSkillBase reads _dt.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

/// <summary>
/// 子弹存在时,吸纳BUFF
/// </summary>
public class SkillConfig_BuffAttach : SkillConfigBase_Abs
{
    public const string ID = "200003";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> list = new List<SubSkillBase>();
        SubSkillBase subSkillBase = new SubSkillBase();
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_1");
        subSkillBase.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum) _dt.RuneFxData.SkillTarget, false));
        int triggerid = 1;
        // Distance is the controller's model radius plus 0.5; a radius of 1.2 gives 1.7.
        float dis = ctrl.ppData.ModelRadius + 0.5f;
        // The distance check starts at time 0 with 0.01 and true. EatBuff gets a bare
        // SkillTriggerConditionBase and the parameters parsed for this monster's id, which may be
        // null.
        subSkillBase.SetTriggers(
            new SkillTrigger_CheckDistance(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0), dis, 0.01f, true),
            new SkillTrigger_EatBuff(triggerid++, subSkillBase, new SkillTriggerConditionBase(),GetParam(ctrl.ppData.MonsterId))
        );

        subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);
        list.Add(subSkillBase);
        return list;
    }

    public override void InitConfig()
    {
        _id = ID;
        BuffRuneData runeBuffData = new BuffRuneData();
        PointerDt pointerDt = new PointerDt(PointerType.TargetArea, 0, 0.5f);
        RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0, "", "0|0|0");
        _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Function, DamageType.AttackPercent, 0, 0, pointerDt, runeFxData);
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
        // Besides the rune registrations, the id is added as a passive entry keyed to
        // ConditionType.Reborn.
        ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id,
            new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn,
                new SkillTriggerConditionBase(), _id, true));
    }

    /// <summary>
    /// Looks up the monster row by id and converts its Extend string to floats with
    /// ValueParseTool.ToFloats, splitting on '|'. It returns null when Get returns null.
    /// </summary>
    public float[] GetParam(int parentId)
    {
        MonsterData monster = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
        if (monster != null)
        {
            return ValueParseTool.ToFloats(monster.Extend, '|');
        }

        return null;
    }
}




/// <summary>
/// 分裂
/// </summary>
public class SkillConfig_BuffDrop : SkillConfigBase_Abs
{
    public const string ID = "200002";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> list = new List<SubSkillBase>();
        SubSkillBase subSkillBase = new SubSkillBase();
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_1");
        // Use limits are set to None here, while BuffAttach leaves them as constructed.
        subSkillBase.SetUseLimits(SubSkillBase.UseLimits.None);
        subSkillBase.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false));
        int triggerid = 1;
       
        // The division trigger gets the parsed ints, which may be null, plus the fixed value 4.
        subSkillBase.SetTriggers(
            new SkillTrigger_Division(triggerid++, subSkillBase, new SkillTriggerConditionBase(),GetDivisionParam(ctrl.ppData.MonsterId),4)
        );

        subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);
        list.Add(subSkillBase);
        return list;
    }

    public override void InitConfig()
    {
        _id = ID;
        BuffRuneData runeBuffData = new BuffRuneData();
        PointerDt pointerDt = new PointerDt(PointerType.SelfArea, 400, 0.5f);
        RuneFxData runeFxData = new RuneFxData("", "", "", 0.5f, 0, "", "0|0|0", 1);
        _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Function, DamageType.AttackPercent, 0, 0, pointerDt, runeFxData);
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
        // The passive entry is keyed to ConditionType.BeKillByPlayer, so this config is tied to
        // that condition rather than to Reborn.
        ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id,
            new PassiveSkillConfig.PassiveConfigItem(ConditionType.BeKillByPlayer,
                new SkillTriggerConditionBase(), _id, true));
    }

    /// <summary>
    /// Same lookup as GetParam, but it converts Extend with ValueParseTool.ToInts. It returns null
    /// when no monster row matches.
    /// </summary>
    public int[] GetDivisionParam(int parentId)
    {
        MonsterData monster = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
        if (monster != null)
        {
            return ValueParseTool.ToInts(monster.Extend, '|');
        }

        return null;
    }
}
