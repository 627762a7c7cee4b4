/*
 * Defines a single-stage line attack. InitConfig registers the RuneSkillData, and
 * GetFirstSkillBase builds one sub-skill from it. At 0.1 s a "LineWarning" effect appears at the
 * attack position, scaled to 2×1×8. When the StartAttack animation event fires, a RotateBody
 * trigger and the "Golem_skill4" effect run together. The collider check and the hit both wait for
 * broadcasts on Notify. The effect position string "0|0|1" differs from the "0|0|0" used by the
 * sibling configs.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000034 : SkillConfigBase_Abs
{
    public const string ID = "20000034";
    public Skill_20000034() { }
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
        SubSkillBase firstSkillBase = new SubSkillBase();
        // The sub-skill key is the skill id with "1" appended.
        firstSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

        // The ids run 1 to 5 from the post-increments, then 7 to 10 from the pre-increments.
        int fix = 1;
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false); ;
        firstSkillBase.SetSkillTarget(skillTarget);
        // The warning is created before the aim trigger in array order, but both fire early: the
        // warning at 0.1 s and the aim at time 0. RotateBody and PlayFx share the StartAttack
        // event, and PlayFx here is passed 0f where Skill_20000031 passes 1f.
        firstSkillBase.SetTriggers(new SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding(fix++, firstSkillBase, new SkillTriggerCondition_Time(0),true,true,true),
            new SkillTrigger_PlaySound(fix++,firstSkillBase,new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayAnimation(fix++,firstSkillBase,new SkillTriggerCondition_Time(0),_dt.RuneFxData.Animation),
            new SkillTrigger_PlayFxAtAtkPos(fix++, firstSkillBase, new SkillTriggerCondition_Time(0.1f), 
                "LineWarning", 0.7f, Vector3.zero, true, true, new Vector3(2, 1, 8), false),
            new SkillTrigger_AimTarget(fix++,firstSkillBase,new SkillTriggerCondition_Time(0), true, false),
            new SkillTrigger_RotateBody(++fix,firstSkillBase, new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "StartAttack"),90,90),
            new SkillTrigger_PlayFx(++fix,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "StartAttack"),
            _dt.RuneFxData.Projectile,_dt.RuneFxData.Position,true,0f,_dt.RuneFxData.FxScale),
            new SkillTrigger_CheckCollider(++fix, firstSkillBase, new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,
                new int[] { (int)SkillTriggerType.Mortal, (int)SkillTriggerType.Pvp, (int)SkillTriggerType.Virtual },
                (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999f),
            new SkillTrigger_Hit(++fix,firstSkillBase,new SkillTriggerCondition_Broadcast(firstSkillBase.Notify),_dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray(),_dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot),

        });
        // The returned list holds only this sub-skill.
        firstSkillBase.SkillPerf = new SkillPerf_NextSkill(firstSkillBase);
        subSkillBases.Add(firstSkillBase);
        return subSkillBases;
    }

    public override void InitConfig()
    {
        _id = ID;
        // SelfArea pointer with the arguments 2 and 6.
        var pointerDt = new PointerDt(PointerType.SelfArea, 2, 6);
        var fxData = new RuneFxData("", "Golem_skill4", "", 0f, 0f, "Skill3_Cast", "0|0|1", 0, 1);
        // The Hit trigger reads HitCount back through _dt.RuneFxData, so setting it to 999 here
        // takes effect.
        fxData.HitCount = 999;
        // No buff data is passed (null); the damage type is AttackPercent.
        _dt = new RuneSkillData(_id, null, FunctionType.Damage, DamageType.AttackPercent, 1f, 6f, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
       
    }
}
