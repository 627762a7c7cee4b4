/*
 * Configures a charge skill built from one sub-skill. The caster holds an attack move, plays the
 * configured animation and aims. Once the "StartAttack" animation finishes, it spawns the
 * projectile effect and charges over _dt.Distance. InitConfig gives the attacker a buff set: a 1.5
 * SpeedUp and immunity to movement-limiting buffs, both at probability 100. It then registers the
 * data as a Function-type skill with an Appoint pointer.
 */
using System.Collections.Generic;
using static MgrMusic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000030 : SkillTrigger.SkillConfigBase_Abs
{
    public const string ID = "20000030";

    public Skill_20000030() { }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> outList = new List<SubSkillBase>();
         //冲锋1
        SubSkillBase subSkill = new SubSkillBase();
        subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + 1);
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);  // 初始化技能目标(蓝光范围)
        subSkill.SetSkillTarget(skillTarget);
        // Post-increment is used throughout here, so the six triggers get IDs 1 through 6.
        int triggerID = 1;
        // The hold, animation and aim triggers start at time 0, and the sound waits for FxDelay.
        // The effect and the charge share the "StartAttack" animation-finish condition.
        subSkill.SetTriggers(
            new SkillTrigger_AttackMoveHolding(triggerID++, subSkill, new SkillTrigger.SkillTriggerCondition_Time(0), false, true),
            new SkillTrigger_PlaySound(triggerID++, subSkill,new SkillTrigger.SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound, 1, SoundType.Sound3D),
            new SkillTrigger_PlayAnimation(triggerID++, subSkill, new SkillTrigger.SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(triggerID++, subSkill, new SkillTrigger.SkillTriggerCondition_Time(0),true,false,0,true),
            new SkillTrigger_PlayFx(triggerID++, subSkill, new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill.Ctrl, "StartAttack"), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, true, 0, _dt.FxScale,0,true),
            new SkillTrigger_Charge(triggerID++, subSkill,new SkillTrigger.SkillTriggerCondition_AnimaFinish(subSkill.Ctrl, "StartAttack"),_dt.Distance));
        subSkill.SkillPerf = new SkillPerf_NextSkill(subSkill); // 技能表现
        // 冲锋2
        SubSkillBase subSkill2 = new SubSkillBase();
        subSkill2.Init(ctrl, _dt.SkillId, _dt.SkillId + 2);
        // Targets SkillTargetEnum.Enemy directly instead of the configured target type.
        SkillTarget skillTarget2 = new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy);  // 初始化技能目标
        subSkill2.SetSkillTarget(skillTarget2);

        // The returned list holds only the first charge sub-skill.
        outList.Add(subSkill);

        return outList;
    }

    public override void InitConfig()
    {
        _id = ID;
        // The two effects get IDs "20000030_32" and "20000030_23" by concatenating _id. Both
        // target the attacker at probability 100 with SuperpositionMax 1.
        BuffRuneData buff1 = new BuffRuneData();
        //额外效果
        buff1.SetFunctionBuff(new SkillEffect[]
        {//加速
            new SkillEffect(){ skillId= _id + "_" + 32, buffTarget =SkillEffect.BuffTargetType.Atker,
            effectType =SkillEffectType.SpeedUp, effectTime = -1, effectInterval = -1, effectDis = 0, damageType = DamageType.Fixed, effectValue = 1.5f,
                buffProbability = 100, FxName = string.Empty, SuperpositionMax = 1,
            },
            //免疫限制移动buff
            new SkillEffect(){skillId = _id + "_" + 23,buffTarget = SkillEffect.BuffTargetType.Atker,effectType = SkillEffectType.ImmuneLimitMoveBuff,
                effectInterval = -1, effectTime = -1, buffProbability = 100, FxName = string.Empty, SuperpositionMax = 1
            },
        });
        // An Appoint pointer with 8 and 40, unlike the Fly pointers of the other skills in this
        // folder.
        PointerDt pointerDt = new PointerDt(global::PointerType.Appoint, 8, 40);
        RuneFxData fxData = new RuneFxData("", "Skeleton_skill2", "", 1f, 0, "Skill1_Ready", "0|0|0");
        // buff1 is passed where the other skills pass null, and the function type is Function
        // rather than Damage.
        _dt = new RuneSkillData(_id, buff1, FunctionType.Function, DamageType.AttackPercent, 1, 6, pointerDt, fxData);
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        // 跨文件更改写在这里
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
