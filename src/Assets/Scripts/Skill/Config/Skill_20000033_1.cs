/*
 * Defines a summoning skill. GetFirstSkillBase builds one sub-skill that aims on the ReadyFire
 * animation event and plays two mirrored "Golem_skill5" cast effects at x = -1.2 and 1.2. On the
 * Summon animation event it hides two body parts and runs a ParallelSummon. The summon arguments
 * come from GetSummonParam, which reads the caster monster's Extend field from the monster table.
 * InitConfig registers the data with a Fly pointer and passes 1000000000 as the sixth
 * RuneSkillData argument, where the sibling configs pass 6f.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000033 : SkillConfigBase_Abs
{
    public const string ID = "20000033";
    public Skill_20000033() { }
    /// <summary>
    /// The ctrl argument matters here beyond Init, because ctrl.ppData.MonsterId selects which
    /// monster entry supplies the summon parameters.
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
        SubSkillBase firstSkillBase = new SubSkillBase();
        firstSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

        // The ids run 1 to 5 from the post-increments, then 7 to 10 from the pre-increments.
        int fix = 1;
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false); ;
        firstSkillBase.SetSkillTarget(skillTarget);
        // The second AttackMoveHolding fires at 3 s with different flags, changing the state set
        // by the first one at time 0. HideBip receives both hand part names joined by '|' in one
        // string.
        firstSkillBase.SetTriggers(new SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding(fix++, firstSkillBase, new SkillTriggerCondition_Time(0),true,true,true),
            new SkillTrigger_PlaySound(fix++,firstSkillBase,new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayAnimation(fix++,firstSkillBase,new SkillTriggerCondition_Time(0),_dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(fix++,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl,"ReadyFire"), true, true),
            new SkillTrigger_AttackMoveHolding(fix++, firstSkillBase, new SkillTriggerCondition_Time(3), false, false, true),
            new SkillTrigger_HideBip(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl,"Summon"),"Golem_LeftHand|Golem_RightHand",false),
            new SkillTrigger_PlayCastFx(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl,"ReadyFire"),
            "Golem_skill5",new Vector3(-1.2f,0,1),true,1f,false, true),
            new SkillTrigger_PlayCastFx(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl,"ReadyFire"),
            "Golem_skill5",new Vector3(1.2f,0,1),true,1f,false, true),
            new SkillTrigger_ParallelSummon(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "Summon"),GetSummonParam(ctrl.ppData.MonsterId),0.5f,new Vector3(1.2f,0,0))
        });
        // SkillPerf_NextSkill wraps this sub-skill, and it is the only one in the returned list.
        firstSkillBase.SkillPerf = new SkillPerf_NextSkill(firstSkillBase);
        subSkillBases.Add(firstSkillBase);
        return subSkillBases;
    }
    public override void InitConfig()
    {
        _id = ID;
        // A Fly pointer with the arguments 15 and 999, unlike the SelfArea pointers of the other
        // Golem skills.
        var pointerDt = new PointerDt(PointerType.Fly, 15, 999);
        var fxData = new RuneFxData("", "Golem_GoldenHand", "", 4, 0, "GetHit", "0|0|0", 0, 1.7f);
        fxData.HitCount = 999;
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1f, 1000000000, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);

    }
    /// <summary>
    /// Looks up parentId in RefMonsterList and splits its Extend string on '|' into integers. For
    /// example, an Extend of "5|7" would give {5, 7}. If the monster is not found it returns null,
    /// and that null is passed on unchanged to SkillTrigger_ParallelSummon.
    /// </summary>
    public int[] GetSummonParam(int parentId)
    {
        MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(parentId);
        if (monsterData != null)
        {
            return ValueParseTool.ToInts(monsterData.Extend, '|');
        }
        return null;
    }
}
