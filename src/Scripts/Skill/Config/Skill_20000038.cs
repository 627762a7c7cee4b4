/*
 * Defines skill 20000038 as a chain of nine sub-skills, all built against one character
 * controller. InitConfig builds the skill data: an immune-debuff function buff, pointer data and
 * rune fx data. It stores that data in _dt and registers both the data and this config under the
 * id in the shared ParseSkillTxt singleton. GetFirstSkillBase reads _dt for every stage, so
 * InitConfig has to run first. The list holds an opening stage, then four projectile stages keyed
 * to the animation events Attack1 to Attack4, each followed by a stage that only plays an effect
 * on the same event.
 */
using System.Collections.Generic;
using UnityEngine;
using static SkillTrigger.ParseSkillTxt;

public class Skill_20000038 : SkillTrigger.SkillConfigBase_Abs
{
    /// <summary>
    /// InitConfig copies this key into _id, which is then used for the buff skillId, RuneSkillDic
    /// and AddConfig.
    /// </summary>
    public const string ID = "20000038";

    public Skill_20000038() { }

    /// <summary>
    /// Builds a fresh list and fresh SubSkillBase objects on every call, with nothing cached, so
    /// each controller gets its own stages. The tuning locals below are shared by all four
    /// projectile stages, so editing flySpeed or flyMinDis changes every one of them at once.
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        #region 参数
        bool isHitMoveHolding = false;//是否被击中时 攻击动作时会卡顿
        // Passed unchanged to the PlayFx trigger of each projectile stage.
        float flyVactorY = 0.5f;
        float flySpeed = 25f;//大刀飞行速度 //大刀飞行距离
        // Paired with flySpeed in every FlyParam; only the Attack4 stage changes the speed, and it
        // never changes this distance.
        float flyMinDis = 30;
        #endregion

        List<SubSkillBase> result = new List<SubSkillBase>();

        #region anima
        SubSkillBase subSkill_001 = new SubSkillBase();
        // The sub id is built by appending a suffix to the skill id as text. If SkillId is
        // "20000038", this stage is "200000381", and the later stages end in 2, 21, 3, 31, 4, 41,
        // 5 and 51.
        subSkill_001.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        // Only the opening stage takes its target type from the rune fx data, cast to
        // SkillTargetEnum; every later stage fixes it to Enemy.
        SkillTarget att_skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
        subSkill_001.SetSkillTarget(att_skillTarget);
        // Trigger numbers come from a postfix counter that is evaluated left to right across the
        // argument list, so the six triggers get 1 to 6 in written order. Inserting a trigger in
        // the middle renumbers every trigger after it.
        int flag_sub1 = 1;
        // Two animations are set up here: the one named by RuneFxData.Animation at time 0, and
        // attack_2 once the AnimaFinish condition on AniEnd is met. The effect played at the
        // attack position also starts at time 0.
        subSkill_001.SetTriggers(
                new SkillTrigger_AttackMoveHolding(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f), true, true, true),
                new SkillTrigger_PlayAnimation(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f), _dt.RuneFxData.Animation),
                new SkillTrigger_PlayAnimation(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_001.Ctrl, "AniEnd"), "attack_2"),
                new SkillTrigger_EndTriggerForAni(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", true),
                new SkillTrigger_AimTarget(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f)),
                //ScreamingToFuck
                new SkillTrigger_PlayFxAtAtkPos(flag_sub1++, subSkill_001, new SkillTrigger.SkillTriggerCondition_Time(0f), "ScreamingToFuck", 0.9f, new Vector3(0, 0, 0), false, true)
            );
        // Every stage in this method gets a SkillPerf_NextSkill built around that same stage.
        subSkill_001.SkillPerf = new SkillPerf_NextSkill(subSkill_001);
        #endregion
        #region anima2
        SubSkillBase subSkill_002 = new SubSkillBase();
        subSkill_002.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
        subSkill_002.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub2 = 1;
        // In this projectile stage, the effect, the fly and the aim all wait on Attack1. The
        // collider check and the hit both wait on this sub-skill's own Notify broadcast, so damage
        // reacts to that notification rather than to a timer.
        subSkill_002.SetTriggers(
                new SkillTrigger_PlayFx(flag_sub2++, subSkill_002, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_002.Ctrl, "Attack1"), "Swordman_004_5", "0|-1|0", false, 0, flyVactorY, 0, true),//飞行特效
                new SkillTrigger_Fly(flag_sub2++, subSkill_002, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_002.Ctrl, "Attack1"), FlyType.Line, new FlyAction.FlyParam(flySpeed, flyMinDis), 0.1f, true),
                new SkillTrigger_CheckCollider(flag_sub2++, subSkill_002, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_002.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0, false),
                new SkillTrigger.SkillTrigger_Hit(flag_sub2++, subSkill_002, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_002.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit),
                new SkillTrigger_AimTarget(flag_sub2++, subSkill_002, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_002.Ctrl, "Attack1"), true, isHitMoveHolding),
                new SkillTrigger_EndTriggerForAni(flag_sub2++, subSkill_002, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_002.SkillPerf = new SkillPerf_NextSkill(subSkill_002);
        #endregion

        #region anima up
        SubSkillBase subSkill_0021 = new SubSkillBase();
        subSkill_0021.Init(ctrl, _dt.SkillId, _dt.SkillId + "21");
        subSkill_0021.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub21 = 1;
        // This is the companion of the Attack1 stage. It waits on the same event but only plays an
        // effect at the attack position, offset one unit down, and has no fly, collider or hit.
        subSkill_0021.SetTriggers(
                new SkillTrigger_PlayFxAtAtkPos(flag_sub21++, subSkill_0021, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_0021.Ctrl, "Attack1"), "Swordman_004_1", 1f, new Vector3(0, -1, 0), true, true),
                new SkillTrigger_EndTriggerForAni(flag_sub21++, subSkill_0021, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_0021.SkillPerf = new SkillPerf_NextSkill(subSkill_0021);
        #endregion

        #region anima3
        SubSkillBase subSkill_003 = new SubSkillBase();
        subSkill_003.Init(ctrl, _dt.SkillId, _dt.SkillId + "3");
        subSkill_003.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub3 = 1;
        // Same layout as the Attack1 stage; only the event (Attack2) and the effect name differ.
        subSkill_003.SetTriggers(
                new SkillTrigger_PlayFx(flag_sub3++, subSkill_003, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_003.Ctrl, "Attack2"), "Swordman_004_6", "0|-1|0", false, 0, flyVactorY, 0, true),//飞行特效
                new SkillTrigger_Fly(flag_sub3++, subSkill_003, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_003.Ctrl, "Attack2"), FlyType.Line, new FlyAction.FlyParam(flySpeed, flyMinDis), 0.1f, true),
                new SkillTrigger_CheckCollider(flag_sub3++, subSkill_003, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_003.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0, false),
                new SkillTrigger.SkillTrigger_Hit(flag_sub3++, subSkill_003, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_003.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit),
                new SkillTrigger_AimTarget(flag_sub3++, subSkill_003, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_003.Ctrl, "Attack2"), true, isHitMoveHolding),
                new SkillTrigger_EndTriggerForAni(flag_sub3++, subSkill_003, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_003.SkillPerf = new SkillPerf_NextSkill(subSkill_003);
        #endregion

        #region anima3_up
        SubSkillBase subSkill_0031 = new SubSkillBase();
        subSkill_0031.Init(ctrl, _dt.SkillId, _dt.SkillId + "31");
        subSkill_0031.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub31 = 1;
        // Effect-only companion for Attack2, built the same way as the Attack1 companion.
        subSkill_0031.SetTriggers(
                new SkillTrigger_PlayFxAtAtkPos(flag_sub31++, subSkill_0031, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_0031.Ctrl, "Attack2"), "Swordman_004_2", 1f, new Vector3(0, -1, 0), true, true),
                new SkillTrigger_EndTriggerForAni(flag_sub31++, subSkill_0031, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_0031.SkillPerf = new SkillPerf_NextSkill(subSkill_0031);
        #endregion

        #region anima4
        SubSkillBase subSkill_004 = new SubSkillBase();
        subSkill_004.Init(ctrl, _dt.SkillId, _dt.SkillId + "4");
        subSkill_004.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub4 = 1;
        // Same layout again, keyed to Attack3 with its own effect name.
        subSkill_004.SetTriggers(
                new SkillTrigger_PlayFx(flag_sub4++, subSkill_004, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_004.Ctrl, "Attack3"), "Swordman_004_7", "0|-1|0", false, 0, flyVactorY, 0, true),//飞行特效
                new SkillTrigger_Fly(flag_sub4++, subSkill_004, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_004.Ctrl, "Attack3"), FlyType.Line, new FlyAction.FlyParam(flySpeed, flyMinDis), 0.1f, true),
                new SkillTrigger_CheckCollider(flag_sub4++, subSkill_004, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_004.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0, false),
                new SkillTrigger.SkillTrigger_Hit(flag_sub4++, subSkill_004, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_004.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit),
                new SkillTrigger_AimTarget(flag_sub4++, subSkill_004, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_004.Ctrl, "Attack3"), true, isHitMoveHolding),
                new SkillTrigger_EndTriggerForAni(flag_sub4++, subSkill_004, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_004.SkillPerf = new SkillPerf_NextSkill(subSkill_004);
        #endregion

        #region anima4_up
        SubSkillBase subSkill_0041 = new SubSkillBase();
        subSkill_0041.Init(ctrl, _dt.SkillId, _dt.SkillId + "41");
        subSkill_0041.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub41 = 1;
        subSkill_0041.SetTriggers(
                new SkillTrigger_PlayFxAtAtkPos(flag_sub41++, subSkill_0041, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_0041.Ctrl, "Attack3"), "Swordman_004_3", 1f, new Vector3(0, -1, 0), true, true),
                new SkillTrigger_EndTriggerForAni(flag_sub41++, subSkill_0041, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_0041.SkillPerf = new SkillPerf_NextSkill(subSkill_0041);
        #endregion

        #region anima5
        SubSkillBase subSkill_005 = new SubSkillBase();
        subSkill_005.Init(ctrl, _dt.SkillId, _dt.SkillId + "5");
        subSkill_005.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub5 = 1;
        // Unlike the other projectile stages, this one flies at flySpeed * 2. With flySpeed at 25
        // its FlyParam speed is 50, while the minimum distance stays 30.
        subSkill_005.SetTriggers(
                new SkillTrigger_PlayFx(flag_sub5++, subSkill_005, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_005.Ctrl, "Attack4"), "Swordman_004_8", "0|-1|0", false, 0, flyVactorY, 0, true),//飞行特效
                new SkillTrigger_Fly(flag_sub5++, subSkill_005, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_005.Ctrl, "Attack4"), FlyType.Line, new FlyAction.FlyParam(flySpeed * 2, flyMinDis), 0.1f, true),
                new SkillTrigger_CheckCollider(flag_sub5++, subSkill_005, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_005.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999, 0, false),
                new SkillTrigger.SkillTrigger_Hit(flag_sub5++, subSkill_005, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkill_005.Notify), DamageType.AttackPercent, 1, 999, _dt.RuneFxData.Hit),
                new SkillTrigger_AimTarget(flag_sub5++, subSkill_005, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_005.Ctrl, "Attack4"), true, isHitMoveHolding),
                new SkillTrigger_EndTriggerForAni(flag_sub5++, subSkill_005, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_005.SkillPerf = new SkillPerf_NextSkill(subSkill_005);
        #endregion

        #region anima5_up
        SubSkillBase subSkill_0051 = new SubSkillBase();
        subSkill_0051.Init(ctrl, _dt.SkillId, _dt.SkillId + "51");
        subSkill_0051.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy));
        int flag_sub51 = 1;
        // Effect-only companion for Attack4, which closes the chain.
        subSkill_0051.SetTriggers(
                new SkillTrigger_PlayFxAtAtkPos(flag_sub51++, subSkill_0051, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill_0051.Ctrl, "Attack4"), "Swordman_004_4", 1f, new Vector3(0, -1, 0), true, true),
                new SkillTrigger_EndTriggerForAni(flag_sub51++, subSkill_0051, new SkillTrigger.SkillTriggerCondition_Time(0f), "EndAttack", false)
            );
        subSkill_0051.SkillPerf = new SkillPerf_NextSkill(subSkill_0051);
        #endregion


        // The list order is the opening stage, then each projectile stage followed directly by its
        // effect-only companion.
        result.Add(subSkill_001);
        result.Add(subSkill_002);
        result.Add(subSkill_0021);
        result.Add(subSkill_003);
        result.Add(subSkill_0031);
        result.Add(subSkill_004);
        result.Add(subSkill_0041);
        result.Add(subSkill_005);
        result.Add(subSkill_0051);
        return result;
    }

    /// <summary>
    /// Fills _dt and registers this config. It must run before GetFirstSkillBase, which
    /// dereferences _dt in every stage.
    /// </summary>
    public override void InitConfig()
    {
        _id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        // skillId joins the id with the int 23 as text, giving "20000038_23". The buff targets the
        // attacker with ImmuneDeBuff, a buffProbability of 100 and a SuperpositionMax of 1.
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
        RuneFxData runeFxData = new RuneFxData("", "", "", 0, 0, "roar1");
        // _dt is replaced here, and IgnoreInitCd is set on it before registration, so the
        // registered object already carries that flag.
        _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent, 1, 2, pointerDt, runeFxData);
        _dt.IgnoreInitCd = true;
        // The data goes into RuneSkillDic and the config goes through AddConfig, both under the
        // same id on the singleton that all three configs use.
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }
}
