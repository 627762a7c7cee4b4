/*
 * Builds a skill whose first sub-skill holds the caster, plays two animations, aims and shows a
 * cast effect. Its second sub-skill is given forty further sub-skills as next skills: twenty timed
 * projectiles interleaved with twenty cast effects, with each pair starting 0.1 seconds after the
 * one before. GetFirstSkillBase reads _dt, which InitConfig assigns and registers, so InitConfig
 * has to run first. The returned list holds just the two lead sub-skills, and the children are
 * reached through ssb2's SkillPerf. The private helpers each build one child sub-skill with its
 * own trigger list.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000041:SkillConfigBase_Abs
{
    public const string ID = "20000041";
    public Skill_20000041()
    {
        
    }

    /// <summary>
    /// 获取起始技能
    /// </summary>
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        // Projectile tuning handed to GetAnBulletSSBTime: scale 2, speed 20, max distance 100.
        bool _rotateUpdate = false;
        float _tarScale = 2f;
        float _tarSpeed = 20f;
        float _tarDistance = 100f;
        // Running id suffix for child sub-skills. It starts at 2 because ssb1 and ssb2 take
        // suffixes 0 and 1, and each loop pass uses up two values.
        int id = 2;
        
        List<SubSkillBase> resList=new List<SubSkillBase>();

        SubSkillBase ssb1 = new SubSkillBase();
        // The suffix '0' is appended as a char and ssb2 appends "1", so the two lead sub-skills
        // get different ids.
        ssb1.Init(ctrl, _dt.SkillId,_dt.SkillId + '0');
        // The target type is cast from the rune data's SkillTarget value, and the same tar object
        // is reused for ssb2.
        SkillTarget tar = new SkillTarget(Vector3.zero, Vector3.zero,"0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
        ssb1.SetSkillTarget(tar);
        int triggerIndex = 1;
        // Holding, the rune animation and the cast effect fire at time 0. The "attack_3"
        // animation, the 2.1-second timed end and the aim all wait on the same "AniEnd" animation
        // event.
        ssb1.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_AttackMoveHolding(triggerIndex++, ssb1,new SkillTriggerCondition_Time(0f),true,true),
            new SkillTrigger_PlayAnimation(triggerIndex++, ssb1, new SkillTriggerCondition_Time(0f), _dt.RuneFxData.Animation),
            new SkillTrigger_PlayAnimation(triggerIndex++, ssb1, new SkillTriggerCondition_AnimaFinish(ssb1.Ctrl,"AniEnd"), "attack_3"),
            new SkillTrigger_EndTriggerForTime(triggerIndex++,ssb1,new SkillTriggerCondition_AnimaFinish(ssb1.Ctrl,"AniEnd"),2.1f,true, "walk"),
            new SkillTrigger_AimTarget(triggerIndex++, ssb1, new SkillTriggerCondition_AnimaFinish(ssb1.Ctrl,"AniEnd"), true, false,0,true),
            new SkillTrigger_PlayFxAtAtkPos(triggerIndex++,ssb1,new SkillTriggerCondition_Time(0f), "ScreamingToFuck",0.9f,Vector3.zero,false),
        });
        
        ssb1.SkillPerf = new SkillPerf_NextSkill(ssb1);

        
        SubSkillBase ssb2 = new SubSkillBase();
        ssb2.Init(ctrl, _dt.SkillId,_dt.SkillId + "1");
        ssb2.SetSkillTarget(tar);
        // Restarted so ssb2's triggers are numbered from 1 again.
        triggerIndex = 1;
        ssb2.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_EndTriggerForTime(triggerIndex++,ssb2,new SkillTriggerCondition_AnimaFinish(ssb2.Ctrl,"AniEnd"),0,true)
        });
        
        ssb2.SkillPerf = new SkillPerf_NextSkill(ssb2);
        

        // Forty slots are filled in pairs. The loop runs 20 times (i = 0, 2, …, 38), writing a
        // bullet at i and its cast effect at i + 1.
        int bulletCount = 40;
        SubSkillBase[] subSkillBases= new SubSkillBase[bulletCount];
        // Delay shared by each bullet/effect pair. It grows by 0.1 per pass, so pairs start at 0,
        // 0.1, … up to about 1.9 seconds, and later values carry float rounding.
        float bulletTime = 0;
        
        for (int i = 0; i < bulletCount; i+=2)
        {
            // id++ is evaluated once for each call in order. The bullet takes the even suffix and
            // the effect the next odd one, so bullets get 2, 4, … 40 and effects get 3, 5, … 41.
            SubSkillBase bulletSSB = GetAnBulletSSBTime(ctrl,id++,bulletTime,"CrossMan_attack03_projectile",_rotateUpdate,_tarScale,_tarSpeed,_tarDistance);
            SubSkillBase effectSSB = GetAnEffectSSBTime(ctrl,id++,bulletTime,"CrossMan_attack03_cast");
            subSkillBases[i]=bulletSSB;
            subSkillBases[i + 1] = effectSSB;
            bulletTime += 0.1f;
        }
        
        // The forty children are attached to ssb2's perf and are not added to the returned list.
        ssb2.SkillPerf.SetNextSkill(subSkillBases);
            
        
        resList.Add(ssb1);
        resList.Add(ssb2);
        return resList;
    }
    
    public override void InitConfig()
    {
        // _id must be set first because the buff's skillId and both registration keys read it.
        _id = ID;
        BuffRuneData buffRuneData = new BuffRuneData();
        // skillId is string + char + int, so for this ID it becomes "20000041_23".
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
        // The RuneFxData.Animation played by ssb1 and the RuneFxData.Hit passed to every
        // projectile's hit trigger come from this object.
        RuneFxData fxData=new RuneFxData("","","CrossMan_attack03_hit",0f,0f,"roar","0|0|0");
        _dt = new RuneSkillData(_id, buffRuneData, FunctionType.Function, DamageType.AttackPercent,1f ,2f, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        //设置技能无视cd;
        
        //注册技能
        BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id,_dt);
        // Registration comes after IgnoreInitCd is set, so the stored data already carries that
        // flag.
        BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id,this);
    }

    /// <summary>
    /// Builds an effect sub-skill that plays effectName at the attack position when the
    /// aniFinishName animation event fires, and ends through an "EndAttack" animation trigger.
    /// index becomes the id suffix, so callers need distinct values.
    /// </summary>
    private SubSkillBase GetAnEffectSSB(CharacterBaseCtrl ctrl,int index,string aniFinishName,string effectName)
    {
        SubSkillBase ssb = new SubSkillBase();
        ssb.Init(ctrl, _dt.SkillId, _dt.SkillId + index.ToString());

        ssb.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero,"0", SkillTargetEnum.Enemy));
        int triggerIndex = 1;
        ssb.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFxAtAtkPos(triggerIndex++,ssb,new SkillTriggerCondition_AnimaFinish(ssb.Ctrl,aniFinishName), effectName,1f,Vector3.up,false,true,Vector3.one,true),
            new SkillTrigger_EndTriggerForAni(triggerIndex++,ssb,new SkillTriggerCondition_Time(0f),"EndAttack"),
        });
        
        ssb.SkillPerf = new SkillPerf_NextSkill(ssb);
        return ssb;
    }

    /// <summary>
    /// Works like GetAnBulletSSBTime but is keyed to the aniFinishName animation event instead of a
    /// delay. The projectile effect and a straight-line fly start on that event, and the collider
    /// check and hit both wait on broadcasts from this sub-skill's Notify. bulletEuler is passed as
    /// the first SkillTarget argument.
    /// </summary>
    private SubSkillBase GetAnBulletSSB(CharacterBaseCtrl ctrl,int index,Vector3 bulletEuler,string aniFinishName,string effectName,bool _rotateUpdate,float _tarScale,float _tarSpeed,float _tarDistance)
    {
        SubSkillBase ssb = new SubSkillBase();
        ssb.Init(ctrl, _dt.SkillId, _dt.SkillId + index.ToString());
        ssb.SetSkillTarget(new SkillTarget(bulletEuler, Vector3.zero,"0", SkillTargetEnum.Enemy));
        int triggerIndex = 1;
        ssb.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFx(triggerIndex++,ssb,new SkillTriggerCondition_AnimaFinish(ssb.Ctrl,aniFinishName), effectName,"0|0|0",false,2,_tarScale),
            new SkillTrigger_EndTriggerForAni(triggerIndex++,ssb,new SkillTriggerCondition_Time(0f),"EndAttack",false),
            new SkillTrigger_Fly(triggerIndex++, ssb, new SkillTriggerCondition_AnimaFinish(ssb.Ctrl, aniFinishName), FlyType.Line,
                new FlyAction.FlyParam(_tarSpeed, _tarDistance),0f,true),
            new SkillTrigger_CheckCollider(triggerIndex++, ssb, new SkillTriggerCondition_Broadcast(ssb.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,new int[]{12,19,20} , SkillTargetEnum.Enemy,999f),
            new SkillTrigger_Hit(triggerIndex++, ssb, new SkillTriggerCondition_Broadcast(ssb.Notify),
                DamageType.AttackPercent,1f,999,_dt.RuneFxData.Hit),
        });
        
        ssb.SkillPerf = new SkillPerf_NextSkill(ssb);
        return ssb;
    }

    /// <summary>
    /// The effect and the 0.1-second end share the same deleyTime condition, so they start
    /// together. For example, the tenth pair built in GetFirstSkillBase passes 0.9.
    /// </summary>
    private SubSkillBase GetAnEffectSSBTime(CharacterBaseCtrl ctrl,int index,float deleyTime,string effectName)
    {
        SubSkillBase ssb = new SubSkillBase();
        ssb.Init(ctrl, _dt.SkillId, _dt.SkillId + index.ToString());

        ssb.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero,"0", SkillTargetEnum.Enemy));
        int triggerIndex = 1;
        ssb.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFxAtAtkPos(triggerIndex++,ssb,new SkillTriggerCondition_Time(deleyTime), effectName,0.9f,Vector3.up,false,true,Vector3.one,true),
            new SkillTrigger_EndTriggerForTime(triggerIndex++,ssb,new SkillTriggerCondition_Time(deleyTime),0.1f,true),
        });
        
        ssb.SkillPerf = new SkillPerf_NextSkill(ssb);
        return ssb;
    }
    
    /// <summary>
    /// The projectile effect, the 0.1-second end and the fly from the bullet point all start at
    /// startTime. The collider check and the hit (AttackPercent 1 with the rune's Hit effect) then
    /// both wait on broadcasts from this sub-skill's Notify.
    /// </summary>
    private SubSkillBase GetAnBulletSSBTime(CharacterBaseCtrl ctrl,int index,float startTime,string effectName,bool _rotateUpdate,float _tarScale,float _tarSpeed,float _tarDistance)
    {
        SubSkillBase ssb = new SubSkillBase();
        ssb.Init(ctrl, _dt.SkillId, _dt.SkillId + index.ToString());
        ssb.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero,"0", SkillTargetEnum.Enemy));
        int triggerIndex = 1;
        ssb.SetTriggers(new SkillTriggerBase[]
        {
            new SkillTrigger_PlayFx(triggerIndex++,ssb,new SkillTriggerCondition_Time(startTime), effectName,"0|0|0",false,2,_tarScale),
            new SkillTrigger_EndTriggerForTime(triggerIndex++,ssb,new SkillTriggerCondition_Time(startTime),0.1f,false),
            new SkillTrigger_FlyFromBulletPoint(triggerIndex++, ssb, new SkillTriggerCondition_Time(startTime), FlyType.Line,
                new FlyAction.FlyParam(_tarSpeed, _tarDistance)),
            new SkillTrigger_CheckCollider(triggerIndex++, ssb, new SkillTriggerCondition_Broadcast(ssb.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,new int[]{12,19,20} , SkillTargetEnum.Enemy,999f),
            new SkillTrigger_Hit(triggerIndex++, ssb, new SkillTriggerCondition_Broadcast(ssb.Notify),
                DamageType.AttackPercent,1f,999,_dt.RuneFxData.Hit),
        });
        
        ssb.SkillPerf = new SkillPerf_NextSkill(ssb);
        return ssb;
    }
}
