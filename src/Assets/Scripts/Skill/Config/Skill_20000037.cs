/*
 * Defines a two-stage charge skill. In the first sub-skill the caster plays "roar" at once. When
 * the AniEnd event fires, it switches to the charge animation, shows the projectile effect and
 * charges toward the player over _dt.Distance, with a long "CubeWarning" shown at 0.05 s. The
 * second sub-skill is not in the returned list: it is chained through
 * firstSkillBase.SkillPerf.SetNextSkill and applies a 2-second stun to the attacker. InitConfig
 * also gives the skill two permanent function buffs on the attacker.
 */
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;

public class Skill_20000037 : SkillConfigBase_Abs
{
    public const string ID = "20000037";

    public Skill_20000037() { }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        // The list returned to the caller holds only the first sub-skill; the second is reached
        // through chaining.
        List<SubSkillBase> subSkillBases = new List<SubSkillBase>();
        SubSkillBase firstSkillBase = new SubSkillBase();
        firstSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");

        int fix = 1;
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false); ;
        firstSkillBase.SetSkillTarget(skillTarget);
        // AttackMoveHolding starts with false as its first flag, unlike the other configs. The two
        // PlayAnimation triggers run in sequence: "roar" at time 0, then _dt.RuneFxData.Animation
        // ("charge_run") once AniEnd fires.
        firstSkillBase.SetTriggers(new SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding(fix++, firstSkillBase, new SkillTriggerCondition_Time(0),false,true,true),
            new SkillTrigger_PlaySound(fix++,firstSkillBase,new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayAnimation(fix++,firstSkillBase,new SkillTriggerCondition_Time(0),"roar"),
            new SkillTrigger_PlayAnimation(fix++,firstSkillBase,new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl,"AniEnd"), _dt.RuneFxData.Animation),
            new SkillTrigger_AimTarget(fix++,firstSkillBase,new SkillTriggerCondition_Time(0), true, false),
            new SkillTrigger_PlayFxAtAtkPos(fix++, firstSkillBase, new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "AniEnd"), 
                _dt.RuneFxData.Projectile, 1, new Vector3(0, 0, 0),true,true,Vector3.one),
            new SkillTrigger_ChargeToPlayer(fix++, firstSkillBase, new SkillTriggerCondition_AnimaFinish(firstSkillBase.Ctrl, "AniEnd"), _dt.Distance, 0,true,"walk"),
            new SkillTrigger_PlayFxAtAtkPos(fix++, firstSkillBase, new SkillTriggerCondition_Time(0.05f),
                "CubeWarning",0.8f, new Vector3(0, 0.5f, 6.5f),
                true, true, new Vector3(2, 1, 15),false),
            new SkillTrigger_PlayFxAtAtkPos(fix++, firstSkillBase, new SkillTriggerCondition_Time(0), "ScreamingToFuck", 
            0.9f, new Vector3(0, 0, 0), false, true, Vector3.one, false),
        });
        firstSkillBase.SkillPerf = new SkillPerf_NextSkill(firstSkillBase);
        // Despite its name, the cooldown list holds a single Stun effect on the attacker: value 1,
        // lasting 2 s, shown with effect "109041" at scale 0.7.
        List<SkillEffect> cooldown = new List<SkillEffect>();

        // ForceAdd is true and the probability is 100, so the stun is configured to apply every
        // time the second stage runs.
        cooldown.Add(new SkillEffect() { skillId = ID.ToString(), buffTarget = SkillEffect.BuffTargetType.Atker, 
            buffProbability=100, effectType = SkillEffectType.Stun, effectValue = 1, effectTime = 2f,
            FxName = "109041", SuperpositionMax = 0, ForceAdd = true, FxScale = 0.7f });
        subSkillBases.Add(firstSkillBase);
        // The second stage is keyed with the skill id plus "2" and targets SkillTargetEnum.Enemy
        // directly, not the cast value from RuneFxData.
        SubSkillBase subSkillBase = new SubSkillBase();
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
        subSkillBase.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", SkillTargetEnum.Enemy, false));
        // subfix numbers only the AddBuffInTime trigger; the other two triggers in this array keep
        // using fix.
        int subfix = 1;
        subSkillBase.SetTriggers(new SkillTriggerBase[] {
            new SkillTrigger_AttackMoveHolding(fix++, firstSkillBase, new SkillTriggerCondition_Time(0), true, true, true),
            new SkillTrigger_AddBuffInTime(subfix++,subSkillBase,new SkillTriggerCondition_Time(0), cooldown,"walk",true),
            new SkillTrigger_PlayAnimation(fix++,firstSkillBase,new SkillTriggerCondition_Time(0),"idle"),
        });
        subSkillBase.SkillPerf = new SkillPerf_NextSkill(subSkillBase);
        firstSkillBase.SkillPerf.SetNextSkill(new SubSkillBase[] { subSkillBase });
       
        return subSkillBases;
    }

    public override void InitConfig()
    {
        _id = ID;
        var buffRuneDt = new BuffRuneData();
        // The two function buffs use skillId suffixes _32 and _23, both target the attacker, and
        // both have effectTime -1 and SuperpositionMax 1. The first is a SpeedUp of fixed value 5;
        // the second is ImmuneDeBuff.
        buffRuneDt.SetFunctionBuff(new SkillEffect[] {
            new SkillEffect(){skillId = _id + "_" + 32, buffTarget = SkillEffect.BuffTargetType.Atker,
            effectType = SkillEffectType.SpeedUp, effectTime = -1f, effectInterval = -1f,
            effectDis = 0,damageType = DamageType.Fixed, effectValue = 5f, buffProbability = 100,
            FxName = string.Empty, SuperpositionMax = 1},
            new SkillEffect(){skillId = _id + "_" + 23, buffTarget = SkillEffect.BuffTargetType.Atker,
            effectType = SkillEffectType.ImmuneDeBuff, effectInterval = -1f,
            effectTime = -1f, buffProbability = 100,FxName = string.Empty, SuperpositionMax = 1},
        });
        // Appoint pointer with the arguments 10 and 100. The charge effect is "Swordman_003", and
        // the animation is "charge_run".
        var pointerDt = new PointerDt(PointerType.Appoint, 10, 100);
        var fxData = new RuneFxData("", "Swordman_003", "", 0, 0, "charge_run", "0|0|0", 0,1);
        // The sixth RuneSkillData argument is 1 here, where the Golem configs pass 6f.
        _dt = new RuneSkillData(_id, buffRuneDt, FunctionType.Function, DamageType.AttackPercent, 1, 1, pointerDt, fxData);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);


    }
}
