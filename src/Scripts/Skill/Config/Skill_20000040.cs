/*
 * Defines skill 20000040 as a warning stage, three straight-line projectile stages and one
 * effect-only stage, all built on one controller. The first stage holds movement, plays the rune
 * animation, aims, and shows a cube warning 0.1 seconds in. The projectile stages wait on the
 * StartAttack event, fly at 60 with a minimum distance of 120, and deal hits through each
 * sub-skill's Notify broadcast. InitConfig must run first, because every stage reads _dt.
 */
using System.Collections.Generic;
using UnityEngine;
using static SkillTrigger.ParseSkillTxt;

public class Skill_20000040 : SkillTrigger.SkillConfigBase_Abs
{
    public const string ID = "20000040";
    public Skill_20000040() { }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        #region 参数
        // These locals are shared by the triggers below. flyVactorY goes to each PlayFx, and time
        // and scale go to each PlayFxWarning, so one edit changes all of them.
        float flyVactorY = 1f;
        float flySpeed = 60f;//大刀飞行速度 //大刀飞行距离
        float flyMinDis = 120;
        float time = 0.8f;
        Vector3 scale = new Vector3(0.4f, 1f, 15f);
        #endregion

        List<SubSkillBase> result = new List<SubSkillBase>();

        #region 技能预警
        SubSkillBase anima1 = new SubSkillBase();
        anima1.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        // As in the other configs, only the first stage takes its target type from
        // RuneFxData.SkillTarget.
        SkillTarget Att_skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
        anima1.SetSkillTarget(Att_skillTarget);
        int flag_anima1 = 1;
        anima1.SetTriggers(
            new SkillTrigger_AttackMoveHolding(flag_anima1++, anima1, new SkillTrigger.SkillTriggerCondition_Time(0f), true, true, true),
            new SkillTrigger_PlayAnimation(flag_anima1++, anima1, new SkillTrigger.SkillTriggerCondition_Time(0f), _dt.RuneFxData.Animation),
            new SkillTrigger_EndTriggerForAni(flag_anima1++, anima1, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", true),
            new SkillTrigger_AimTarget(flag_anima1++, anima1, new SkillTrigger.SkillTriggerCondition_Time(0f)),
            new SkillTrigger_PlayFxWarning(flag_anima1++, anima1, new SkillTrigger.SkillTriggerCondition_Time(0.1f), "CubeWarningTween", time, new Vector3(0f, 0.075f, 0f), true, true, scale, 0.5f)/*曲线预警*/
            );
        anima1.SkillPerf = new SkillPerf_NextSkill(anima1);
        #endregion

        #region 技能飞行1
        SubSkillBase anima2 = new SubSkillBase();
        anima2.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
        anima2.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        // The single counter flag serves anima2, anima2_up, anima3 and anima4. It is reset to 1
        // before each SetTriggers, so the flag++ numbering restarts for each stage.
        int flag = 1;
        // The projectile effect spawns at offset "0|0.5|0" and the fly starts on the same
        // StartAttack event. This Fly call passes three trailing arguments (0, false, true), where
        // anima3 and anima4 pass two (0, true).
        anima2.SetTriggers(
            new SkillTrigger_PlayFx(flag++, anima2, new SkillTrigger.SkillTriggerCondition_AnimaFinish(anima2.Ctrl, "StartAttack"), "CrossMan_attack01_projectile", "0|0.5|0", false, 0, flyVactorY, 0, true),
            new SkillTrigger_Fly(flag++, anima2, new SkillTrigger.SkillTriggerCondition_AnimaFinish(anima2.Ctrl, "StartAttack"), FlyType.Line, new FlyAction.FlyParam(flySpeed, flyMinDis), 0, false, true),
            new SkillTrigger_CheckCollider(flag++, anima2, new SkillTrigger.SkillTriggerCondition_Broadcast(anima2.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0, false),
            new SkillTrigger.SkillTrigger_Hit(flag++, anima2, new SkillTrigger.SkillTriggerCondition_Broadcast(anima2.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit),
            new SkillTrigger_EndTriggerForAni(flag++, anima2, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
        );
        anima2.SkillPerf = new SkillPerf_NextSkill(anima2);
        #endregion

        #region 技能飞行1 up
        SubSkillBase anima2_up = new SubSkillBase();
        // With suffix "21", this stage's id is the skill id followed by 21. It only plays a cast
        // effect at the attack position on StartAttack.
        anima2_up.Init(ctrl, _dt.SkillId, _dt.SkillId + "21");
        anima2_up.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        flag = 1;
        anima2_up.SetTriggers(
            new SkillTrigger_PlayFxAtAtkPos(flag++, anima2_up, new SkillTrigger.SkillTriggerCondition_AnimaFinish(anima2_up.Ctrl, "StartAttack"), "CrossMan_attack02_cast", 1, new Vector3(0, 0, 0), true, true),
            new SkillTrigger_EndTriggerForAni(flag++, anima2_up, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
        );
        anima2_up.SkillPerf = new SkillPerf_NextSkill(anima2_up);
        #endregion

        #region 技能飞行2
        SubSkillBase anima3 = new SubSkillBase();
        anima3.Init(ctrl, _dt.SkillId, _dt.SkillId + "3");
        // This stage differs from anima2 in the first SkillTarget vector, which is (0, 30, 0)
        // here, and in also showing the cube warning at 0.1 seconds.
        anima3.SetSkillTarget(new SkillTarget(new Vector3(0, 30f, 0), Vector3.zero, "0", SkillTargetEnum.Enemy));
        flag = 1;
        anima3.SetTriggers(
            new SkillTrigger_PlayFx(flag++, anima3, new SkillTrigger.SkillTriggerCondition_AnimaFinish(anima3.Ctrl, "StartAttack"), "CrossMan_attack01_projectile", "0|0.5|0", false, 0, flyVactorY, 0, true),
            new SkillTrigger_Fly(flag++, anima3, new SkillTrigger.SkillTriggerCondition_AnimaFinish(anima3.Ctrl, "StartAttack"), FlyType.Line, new FlyAction.FlyParam(flySpeed, flyMinDis), 0, true),
            new SkillTrigger_CheckCollider(flag++, anima3, new SkillTrigger.SkillTriggerCondition_Broadcast(anima3.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0, false),
            new SkillTrigger.SkillTrigger_Hit(flag++, anima3, new SkillTrigger.SkillTriggerCondition_Broadcast(anima3.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit),
            new SkillTrigger_EndTriggerForAni(flag++, anima3, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false),
            new SkillTrigger_PlayFxWarning(flag_anima1++, anima3, new SkillTrigger.SkillTriggerCondition_Time(0.1f), "CubeWarningTween", time, new Vector3(0f, 0.075f, 0f), true, true, scale, 0.5f)/*曲线预警*/
        );
        anima3.SkillPerf = new SkillPerf_NextSkill(anima3);
        #endregion

        #region 技能飞行3
        SubSkillBase anima4 = new SubSkillBase();
        anima4.Init(ctrl, _dt.SkillId, _dt.SkillId + "4");
        // This mirrors anima3 with the first vector set to (0, -30, 0).
        anima4.SetSkillTarget(new SkillTarget(new Vector3(0, -30f, 0), Vector3.zero, "0", SkillTargetEnum.Enemy));
        flag = 1;
        anima4.SetTriggers(
            new SkillTrigger_PlayFx(flag++, anima4, new SkillTrigger.SkillTriggerCondition_AnimaFinish(anima4.Ctrl, "StartAttack"), "CrossMan_attack01_projectile", "0|0.5|0", false, 0, flyVactorY, 0, true),
            new SkillTrigger_Fly(flag++, anima4, new SkillTrigger.SkillTriggerCondition_AnimaFinish(anima4.Ctrl, "StartAttack"), FlyType.Line, new FlyAction.FlyParam(flySpeed, flyMinDis), 0, true),
            new SkillTrigger_CheckCollider(flag++, anima4, new SkillTrigger.SkillTriggerCondition_Broadcast(anima4.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0, false),
            new SkillTrigger.SkillTrigger_Hit(flag++, anima4, new SkillTrigger.SkillTriggerCondition_Broadcast(anima4.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit),
            new SkillTrigger_EndTriggerForAni(flag++, anima4, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false),
            new SkillTrigger_PlayFxWarning(flag_anima1++, anima4, new SkillTrigger.SkillTriggerCondition_Time(0.1f), "CubeWarningTween", time, new Vector3(0f, 0.075f, 0f), true, true, scale, 0.5f)/*曲线预警*/
            );
        anima4.SkillPerf = new SkillPerf_NextSkill(anima4);
        #endregion
        // The list order is the warning stage, the first projectile, its cast companion, and then
        // the two offset projectiles.
        result.Add(anima1);
        result.Add(anima2);
        result.Add(anima2_up);
        result.Add(anima3);
        result.Add(anima4);
        return result;
    }

    public override void InitConfig()
    {
        _id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        // skillId becomes "20000040_23"; the rest of the buff matches the other two configs.
        SkillEffect fu1 = new SkillEffect
        {
            skillId = _id + "_" + 23,
            buffTarget = SkillEffect.BuffTargetType.Atker,
            effectType = SkillEffectType.ImmuneDeBuff,
            effectInterval = -1f,
            effectTime = -1,
            buffProbability = 100,
            FxName = string.Empty,
            SuperpositionMax = 1

        };

        buffRuneData.SetFunctionBuff(fu1);
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 10, 100);
        // Unlike the other two configs, the third string is filled in (CrossMan_attack01_hit), and
        // the last string is attack_2.
        RuneFxData runeFxData = new RuneFxData("", "", "CrossMan_attack01_hit", 0, 0, "attack_2");
        _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent, 1, 2, pointerDt, runeFxData);
        _dt.IgnoreInitCd = true;
        // Registered under the same id in RuneSkillDic and through AddConfig, as the other configs
        // are.
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }
}
