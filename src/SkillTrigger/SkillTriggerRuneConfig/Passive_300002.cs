/*
 * Defines a passive rune. InitConfig builds the rune data and registers it in the ParseSkillTxt
 * tables, including a passive entry keyed to ConditionType.BeKillByPlayer. GetFirstSkillBase later
 * reads that data to build one sub-skill whose only trigger, SkillTrigger_KillAllPlayer, is armed
 * at time 0 and is given the caster's SideID. InitConfig must run before GetFirstSkillBase,
 * because GetFirstSkillBase reads _dt.
 */
using System.Collections.Generic;
using UnityEngine;
public class Passive_300002 : SkillTrigger.SkillConfigBase_Abs
{
    public new const string ID = "300002";

    public Passive_300002()
    {

    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstList = new List<SubSkillBase>();
        SubSkillBase SkillBase = new SubSkillBase();
        SkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_1");
        SkillBase.SetUseLimits(SubSkillBase.UseLimits.None);
        SkillBase.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false));
        // The counter starts at 1, so the single trigger is numbered 1.
        int index = 1;
        SkillBase.SetTriggers(new SkillTrigger.SkillTriggerBase[] {
            new  SkillTrigger_KillAllPlayer( index ++,SkillBase,new SkillTrigger.SkillTriggerCondition_Time( 0),ctrl.SideID)
        });
        SkillBase.SkillPerf = new SkillPerfBase(SkillBase);
        firstList.Add(SkillBase);
        return firstList;
    }
    public override void InitConfig()
    {
        _id = Passive_300002.ID;
        var buff = new BuffRuneData();
        var pointer = new PointerDt(PointerType.SelfArea, 400, 0.5f);
        var fx = new RuneFxData("", "", "", 0.5f, 0f, "", "0|0|0", 1, 1);
        _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.Fixed, 0, 0, pointer, fx);
        SkillTrigger.ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        SkillTrigger.ParseSkillTxt.Instance.AddConfig(_id, this);
        // Besides the rune and config tables, the id is registered as a passive under
        // BeKillByPlayer, with a bare SkillTriggerConditionBase and the final flag set to true.
        SkillTrigger.ParseSkillTxt.Instance.PassiveSkillConfig.Dic.Add(_id, new PassiveSkillConfig.PassiveConfigItem(SkillTrigger.ConditionType.BeKillByPlayer, new SkillTrigger.SkillTriggerConditionBase(), _id, true));
    }
}
