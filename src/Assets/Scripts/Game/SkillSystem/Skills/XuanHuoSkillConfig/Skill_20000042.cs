/*
 * Builds a projectile skill from four sub-skills. ssb1 holds the caster, plays the rune animation,
 * aims and ends on "EndAttack". On the "StartAttack" animation event, ssb2 spawns a projectile
 * that flies in Follow mode and hits on collider broadcasts, while ssb4 plays a cast effect at the
 * attack position. ssb3 plays a bloom effect that also hits and ends after 0.75 seconds. It is
 * left out of the returned list and is reached as ssb2's next skill. InitConfig must run before
 * GetFirstSkillBase because the latter reads _dt.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000042 : SkillConfigBase_Abs
{
    public const string ID = "20000042";
    public Skill_20000042()
    {
        
    }
    /// <summary>
    /// 获取起始技能
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        // Projectile tuning for ssb2: scale 1, speed 10, max distance 80.
        float _tarScale = 1f;
        float _tarSpeed = 10f;
        float _tarDistance = 80f;
        
        List<SubSkillBase> resList=new List<SubSkillBase>();

        SubSkillBase ssb1 = new SubSkillBase();
        // The suffixes "1", "2", "211" and "21" give the four sub-skills different ids.
        ssb1.Init(ctrl, _dt.SkillId,_dt.SkillId + "1");
        SkillTarget tar = new SkillTarget(Vector3.zero, Vector3.zero,"0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
        ssb1.SetSkillTarget(tar);
        int triggerIndex = 1;
        // All four triggers fire at time 0: hold, rune animation, end on "EndAttack", and aim.
        ssb1.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, ssb1, new SkillTriggerCondition_Time(0), true,true),
            new SkillTrigger_PlayAnimation(triggerIndex++, ssb1, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
            new SkillTrigger_EndTriggerForAni(triggerIndex++, ssb1, new SkillTriggerCondition_Time(0), "EndAttack"),
            new SkillTrigger_AimTarget(triggerIndex++, ssb1, new SkillTriggerCondition_Time(0), true,true,0,true),
        });
        
        ssb1.SkillPerf = new SkillPerf_NextSkill(ssb1);

        
        
        SubSkillBase ssb2 = new SubSkillBase();
        ssb2.Init(ctrl, _dt.SkillId,_dt.SkillId + "2");
        // ssb2 targets Enemy directly rather than sharing tar, whose type comes from the rune
        // data.
        ssb2.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero,"0", SkillTargetEnum.Enemy));
        triggerIndex = 1;
        // The effect and the fly share the "StartAttack" condition, so the projectile appears as
        // it starts moving. The collider check and the hit both wait on ssb2's Notify broadcast.
        ssb2.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFx(triggerIndex++, ssb2, new SkillTriggerCondition_AnimaFinish(ssb2.Ctrl,"StartAttack"), "CrossMan_attack02_projectile"
                ,"0|0|0",false,0f, _tarScale),
            new SkillTrigger_Fly(triggerIndex++, ssb2, new SkillTriggerCondition_AnimaFinish(ssb2.Ctrl,"StartAttack"), FlyType.Follow,
                new FlyAction.FlyParam(_tarSpeed, _tarDistance),0f,true),
            new SkillTrigger_CheckCollider(triggerIndex++, ssb2, new SkillTriggerCondition_Broadcast(ssb2.Notify),SkillCollider.OnTriggerType.EnterAndStay,new int[]{12,19,20},SkillTargetEnum.Enemy,999f),
            new SkillTrigger_Hit(triggerIndex++, ssb2, new SkillTriggerCondition_Broadcast(ssb2.Notify),DamageType.AttackPercent,1f,999,_dt.RuneFxData.Hit),
            new SkillTrigger_EndTriggerForAni(triggerIndex++, ssb2, new SkillTriggerCondition_Time(0f), "EndAttack",false),
        });
        
        // ssb2 gets the InheritPos perf type and is the one sub-skill in this method given a next
        // skill.
        ssb2.SkillPerf = new SkillPerf_NextSkillInheritPos(ssb2);

        
        SubSkillBase ssb3 = new SubSkillBase();
        ssb3.Init(ctrl, _dt.SkillId,_dt.SkillId + "211");
        ssb3.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero,"0", SkillTargetEnum.Enemy));
        triggerIndex = 1;
        // The bloom has no animation condition. Its effect, the collider and hit wiring, and its
        // 0.75-second end are armed at time 0, and hits come from ssb3's own Notify.
        ssb3.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFx(triggerIndex++, ssb3, new SkillTriggerCondition_Time(0f), "CrossMan_attack02_bloom"
                ,"0|0|0",false,0.75f,1f),
            new SkillTrigger_CheckCollider(triggerIndex++, ssb3, new SkillTriggerCondition_Broadcast(ssb3.Notify),SkillCollider.OnTriggerType.EnterAndStay,new int[]{12,19,20},SkillTargetEnum.Enemy,999f),
            new SkillTrigger_Hit(triggerIndex++, ssb3, new SkillTriggerCondition_Broadcast(ssb3.Notify),DamageType.AttackPercent,1f,999,_dt.RuneFxData.Hit),
            new SkillTrigger_EndTriggerForTime(triggerIndex++, ssb3, new SkillTriggerCondition_Time(0f), 0.75f,true),
            
        });
        ssb3.SkillPerf = new SkillPerf_NextSkill(ssb3);
        
        // This is the link through which ssb3 is reached.
        ssb2.SkillPerf.SetNextSkill(new[]{ssb3});

        
        SubSkillBase ssb4 = new SubSkillBase();
        ssb4.Init(ctrl, _dt.SkillId,_dt.SkillId + "21");
        ssb4.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero,"0", SkillTargetEnum.Enemy));
        triggerIndex = 1;
        // The cast effect waits on the same "StartAttack" event that launches ssb2's projectile,
        // so the cast and the launch line up.
        ssb4.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFxAtAtkPos(triggerIndex++,ssb4,new SkillTriggerCondition_AnimaFinish(ssb2.Ctrl,"StartAttack"), "CrossMan_attack02_cast",1f,Vector3.up),
            new SkillTrigger_EndTriggerForAni(triggerIndex++, ssb4, new SkillTriggerCondition_Time(0f), "EndAttack",false)
        });
        
        ssb4.SkillPerf = new SkillPerf_NextSkill(ssb4);
            
        // The list is returned in the order ssb1, ssb2, ssb4, and ssb3 is excluded.
        resList.Add(ssb1);
        resList.Add(ssb2);
        resList.Add(ssb4);
        return resList;
    }
    
   
    
    public override void InitConfig()
    {
        _id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        // skillId concatenates string, char and int, giving "20000042_23".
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
        // The animation that ssb1 plays and the Hit value read by the hit triggers in ssb2 and
        // ssb3 come from this object.
        RuneFxData fxData=new RuneFxData("","","",0f,0f,"attack_2");
        _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent,1f ,2f, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        //注册技能
        BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id,_dt);
        // Registration happens after IgnoreInitCd is set, so the stored data carries that flag.
        BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id,this);
    }
}
