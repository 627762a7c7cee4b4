/*
 * Builds three sub-skills that each play the same effect, check colliders and hit. They differ in
 * the first SkillTarget vector, and only the first one also aims and plays the rune animation. All
 * three get SkillPerf_NextSkillInheritPos with no next skill set here and are returned together.
 * GetFirstSkillBase depends on _dt, which InitConfig fills and registers.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000043 : SkillConfigBase_Abs
{
    public const string ID = "20000043";
    public Skill_20000043()
    {


    }

    /// <summary>
    /// 获取起始技能
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        // Effect scale shared by all three sub-skills.
        float _tarScale = 0.5f;


        List<SubSkillBase> resList = new List<SubSkillBase>();

        // Passing i = 0, 1, 2 into -45 * i * Vector3.up gives first target vectors (0,0,0),
        // (0,-45,0) and (0,-90,0).
        for (int i = 0; i < 3; i++)
        {
            SubSkillBase ssb2 = new SubSkillBase();
            // Every pass appends "2", so all three sub-skills share one id string.
            ssb2.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
            ssb2.SetSkillTarget(new SkillTarget(-45 * i * Vector3.up, Vector3.zero, "0", SkillTargetEnum.Enemy));
            int triggerIndex = 1;
            // Only the first copy aims and starts the rune animation, so the animation is driven
            // by a single sub-skill rather than three.
            if (i == 0)
            {
                ssb2.SetTriggers(new SkillTriggerBase[]
                {
                    new SkillTrigger_AttackMoveHolding(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0), true,true),
                    new SkillTrigger_AimTarget(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0), true,false),
                    new SkillTrigger_PlayFx(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0), "MageMan_attack1"
                        ,"0|0.5|0",true,2.5f, _tarScale),

                    new SkillTrigger_PlayAnimation(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
                    new SkillTrigger_CheckCollider(triggerIndex++, ssb2,
                        new SkillTriggerCondition_Broadcast(ssb2.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                        new[] {12, 19, 20}, SkillTargetEnum.Enemy, 999f,0.8f),
                    new SkillTrigger_Hit(triggerIndex++, ssb2, new SkillTriggerCondition_Broadcast(ssb2.Notify),
                        DamageType.AttackPercent, 1f, 999, _dt.RuneFxData.Hit),
                    new SkillTrigger_EndTriggerForAni(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0f),
                        "EndAttack",true),

                });
            }
            else
            {
                // Same effect, collider and hit setup as the first branch, including the 2.5
                // effect value and 0.8 collider argument, without the aim and animation triggers.
                ssb2.SetTriggers(new SkillTriggerBase[]
                {
                    new SkillTrigger_AttackMoveHolding(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0), true,true),
                    new SkillTrigger_PlayFx(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0), "MageMan_attack1"
                        ,"0|0.5|0",true,2.5f, _tarScale),
                    new SkillTrigger_CheckCollider(triggerIndex++, ssb2,
                        new SkillTriggerCondition_Broadcast(ssb2.Notify), SkillCollider.OnTriggerType.EnterAndStay,
                        new[] {12, 19, 20}, SkillTargetEnum.Enemy, 999f,0.8f),
                    new SkillTrigger_Hit(triggerIndex++, ssb2, new SkillTriggerCondition_Broadcast(ssb2.Notify),
                        DamageType.AttackPercent, 1f, 999, _dt.RuneFxData.Hit),
                    new SkillTrigger_EndTriggerForAni(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0f),
                        "EndAttack",true),
                });
            }
            // Each copy gets its own perf and is added to the result directly rather than chained.
            ssb2.SkillPerf = new SkillPerf_NextSkillInheritPos(ssb2);

            resList.Add(ssb2);
        }

        return resList;
    }

    public override void InitConfig()
    {
        _id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        buffRuneData.SetFunctionBuff(new SkillEffect
        {
            skillId = _id + '_' + 23,
            buffTarget = SkillEffect.BuffTargetType.Atker,
            effectType = SkillEffectType.ImmuneDeBuff,//抵抗异常状态
            effectInterval = -1f,
            effectTime = -1f,
            buffProbability = 100f,
            FxName = string.Empty,
            SuperpositionMax = 1
        });
        PointerDt pointerDt = new PointerDt(PointerType.Appoint, 10f, 100f);
        // The Hit effect and the "attack_1" animation read in GetFirstSkillBase come from this
        // object.
        RuneFxData fxData=new RuneFxData("","","MageMan_attack1_hit",0f,0f,"attack_1");
        _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent,1f ,2f,pointerDt,fxData);
        _dt.IgnoreInitCd = true;
        //设置技能无视cd;

        //注册技能
        BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        // Both registrations use _id, after IgnoreInitCd has been set on _dt.
        BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
    }
}
