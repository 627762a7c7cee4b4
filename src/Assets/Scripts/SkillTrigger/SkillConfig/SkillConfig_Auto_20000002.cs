/*
 * Configures skill 20000002, a jump that lands and bursts outward. The first sub-skill holds
 * movement, plays the cast effect at the target position and jumps ignoring terrain. Its
 * SkillPerf_NextSkill is then given five follow-up sub-skills. One is a landing blast that checks
 * distance 3 and hits when its Notify broadcasts. The other four are projectiles, each flying in a
 * line, colliding with enemies and hitting for _dt.Damage. GetFirstSkillBase reads _dt, which
 * InitConfig sets.
 */
using System.Collections.Generic;
using DG.Tweening;
using SkillTrigger;
using UnityEngine;

/// <summary>
/// 原地跳起，从天而降
/// </summary>
public class SkillConfig_TiaoYue : SkillConfigBase_Abs
{
    public const string ID = "20000002";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> firstSkills = new List<SubSkillBase>();

        SubSkillBase subSkill = new SubSkillBase();
        subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        subSkill.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0",
            (SkillTargetEnum)_dt.RuneFxData.SkillTarget));

        int index = 1;
        subSkill.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(index++, subSkill, new SkillTriggerCondition_Time(0)),
            new SkillTrigger_PlaySound(index++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.Delay),
                _dt.RuneFxData.FxSound),

            new SkillTrigger_PlayFxAtTargetPos(index++,subSkill,new SkillTriggerConditionBase(),_dt.RuneFxData.Cast,_dt.RuneFxData.Position,
                false,0,_dt.FxScale,0,false),
            new SkillTrigger_JumpIgnoreTerrain(index++, subSkill, new SkillTriggerConditionBase(),
                _dt.RuneFxData.FxDelay, _dt.InitSpeed,12),

        });

        subSkill.SkillPerf = new SkillPerf_NextSkill(subSkill);

        SubSkillBase subSkill2 = new SubSkillBase();
        
        subSkill2.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
        subSkill2.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));

        // index2 keeps counting across the landing sub-skill and all four projectiles, so their
        // triggers get ids 1 to 24 with no repeats. The landing uses 1-4, then each projectile
        // takes the next five.
        int index2 = 1;
        var timing = 0f;
        subSkill2.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlaySound(index2++, subSkill2, new SkillTriggerCondition_Time(timing), ""),
            new SkillTrigger_PlayFx(index2++, subSkill2, new SkillTriggerCondition_Time(timing), "109026_1", "0|0|0",
                false, 1.3f),

            new SkillTrigger_CheckDistance(index2++, subSkill2, new SkillTriggerCondition_Time(0), 3f),
            new SkillTrigger_Hit(index2++, subSkill2, new SkillTriggerCondition_Broadcast(subSkill2.Notify),
                DamageType.AttackPercent, 1, 1, _dt.RuneFxData.Hit, new SkillEffect[0]),
        });
        subSkill2.SkillPerf = new SkillPerfBase(subSkill2);

        int subCount = 4;
        // Slot 0 holds the landing sub-skill and slots 1 to subCount hold the projectiles, hence
        // the size subCount + 1.
        SubSkillBase[] subskill3 = new SubSkillBase[subCount + 1];
        subskill3[0] = subSkill2;
        // With 4 projectiles, degree is 90. offset is 45 when RandomTool.Range(0, 2) returns 1 and
        // 0 otherwise, giving angles 0, 90, 180, 270 or 45, 135, 225, 315.
        var degree = 360 / subCount;
        var offset = RandomTool.Range(0, 2) == 1 ? 45 : 0;
        for (var i = 0; i < subCount; i++)
        {
            var s = new SubSkillBase();
            // The angle is added to the y component of the forward vector, not used to rotate it.
            // For example, i = 2 with offset 45 adds 225 to y. The resulting vector is the first
            // SkillTarget argument.
            var v = ctrl.transform.forward + Vector3.up * (degree * i + offset);

            s.Init(ctrl, _dt.SkillId, _dt.SkillId + "3");
            s.SetSkillTarget(new SkillTarget(v, Vector3.zero, "0", SkillTargetEnum.Enemy));
            s.SetTriggers(new SkillTriggerBase[]
            {
                new SkillTrigger_PlaySound(index2++, s, new SkillTriggerConditionBase(), ""),
                new SkillTrigger_PlayFx(index2++, s, new SkillTriggerConditionBase(), "109026_2", "0|0|0", false,
                    0),
                new SkillTrigger_Fly(index2++, s, new SkillTriggerConditionBase(), FlyType.Line,
                    new FlyAction.FlyParam(20, 20)),
                new SkillTrigger_CheckCollider(index2++, s, new SkillTriggerConditionBase(),
                    SkillCollider.OnTriggerType.EnterAndStay, new[] {12, 19, 20}, SkillTargetEnum.Enemy),
                new SkillTrigger_Hit(index2++, s, new SkillTriggerCondition_Broadcast(s.Notify), _dt.DamageType, _dt.Damage,
                    999, "109026_2_hit", new SkillEffect[0])
            });
            s.SkillPerf = new SkillPerfBase(s);
            subskill3[i + 1] = s;
        }

        // All five follow-ups, the landing blast and the four projectiles, are handed to the first
        // sub-skill together.
        subSkill.SkillPerf.SetNextSkill(subskill3);
        firstSkills.Add(subSkill);
        return firstSkills;
    }

    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        var pointerDt = new PointerDt(PointerType.Appoint, 1f, 100);
        var fxDt = new RuneFxData("109026", "", "", 0.5f, 0.5f,"2");

        // Sets damage 1 AttackPercent and cooldown 6. The jump trigger reads InitSpeed, which is
        // copied from this pointer's Speed.
        _dt = new RuneSkillData(_id, buffRune, FunctionType.Function, DamageType.AttackPercent, 1, 6, pointerDt,
            fxDt);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
