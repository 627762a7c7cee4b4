/*
 * Defines a skill whose only trigger is SkillTrigger_CreateGhost, fired at time 0 with the id
 * "20000035" of the three-volley projectile skill, the effect name "109031_Hit2" and the value 3f.
 * InitConfig registers the data with empty effect names and an Appoint pointer. GetFirstSkillBase
 * returns a single sub-skill holding that trigger.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000036 : SkillConfigBase_Abs
{
    public Skill_20000036() { }

    /// <summary>
    /// The effect data is all empty strings and zeros, since the ghost trigger supplies its own
    /// skill id and effect name. The fifth RuneSkillData argument is 0.
    /// </summary>
    public override void InitConfig()
    {
        _id = "20000036";
        var buffRuneDt = new BuffRuneData();
        var pointerDt = new PointerDt(PointerType.Appoint,0, 100);
        var fxData = new RuneFxData("", "", "", 0,0,"","0|0|0", 0, 1);
        _dt = new RuneSkillData(_id, buffRuneDt, FunctionType.Function, DamageType.AttackPercent, 0, 5f, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);

    }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
        // Here SetSkillTarget runs before Init, and the sub-skill is added to the list before its
        // triggers are set.
        SubSkillBase firstSkillBase = new SubSkillBase();

        int fix = 1;
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false); ;
        firstSkillBase.SetSkillTarget(skillTarget);
        firstSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        subSkillBases.Add(firstSkillBase);

        // Passes "20000035" as the skill id string, tying this ghost to that config's registered
        // id.
        firstSkillBase.SetTriggers(new SkillTriggerBase[] {
            new SkillTrigger_CreateGhost(fix++,firstSkillBase,new SkillTriggerCondition_Time(0), 1,"20000035",
            "","109031_Hit2",3f),
        });
        return subSkillBases;
    }

}
