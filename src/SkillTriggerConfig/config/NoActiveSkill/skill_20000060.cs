/*
 * Registers an area skill whose single sub-skill plays a sound and an effect, checks colliders,
 * and hits with a Vacuum effect and target buff removal. InitConfig builds and registers _dt.
 * GetFirstSkillBase reads _dt, so InitConfig must run first, and it returns a one-element list
 * with no next skill linked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 范围吸收
/// </summary>
public class Skill_20000060 : SkillTrigger.SkillConfigBase_Abs
{
    public const string ID = "20000060";

    public override void InitConfig()
    {
        _id = ID;

        var buff = new BuffRuneData();
        buff.SetDamageBuff(new SkillEffect[]
        {
            new SkillEffect()
            {
                // Both effectTime and effectInterval are -1 for this Vacuum effect, where the
                // timed skills give positive values.
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.Vacuum,
                effectTime = -1f, //持续时间
                effectInterval = -1, //作用间隔
                buffProbability = 100, //命中概率
                SuperpositionMax = 1, //叠加层数
                FxName = "",
            }
        });

        var pt = new PointerDt(PointerType.TargetArea, 20f, 999f);

        //fx表现
        var fx = new RuneFxData("", "109050", "", 0f, 0f, "", "0|0|0");
        // This HitCount of 999 is passed to the Hit_RemoveTargetBuff trigger.
        fx.HitCount = 999;


        _dt = new RuneSkillData(
            _id,
            buff,
            FunctionType.Damage, DamageType.AttackPercent, 0f, 10f,
            pt,
            fx
        );
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> list = new List<SubSkillBase>();

        SubSkillBase subSkillBase = new SubSkillBase();
        // The second id is SkillId + 1. Init runs here before SetSkillTarget, the reverse of the
        // order in Skill_20000059.
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + 1);
        
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        subSkillBase.SetSkillTarget(skillTarget);

        // Using index++ first and then ++index numbers the triggers 1, 3, 4, 5, and index 2 is
        // never used.
        int index = 1;
        // The sound and the effect both wait FxDelay, so they start together. The collider check
        // and the hit follow the Notify broadcast.
        subSkillBase.SetTriggers(
            new SkillTrigger.SkillTriggerBase[]
            {
                new SkillTrigger_PlaySound(
                    index++, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                    _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D
                ),
                
                new SkillTrigger_PlayFxBySearchType(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                    _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 2, _dt.RuneFxData.FxScale
                ),

                new SkillTrigger_CheckCollider(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                    SkillCollider.OnTriggerType.EnterAndStay,
                    new[] { 12, 19, 20 },
                    (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999f
                ),

                new SkillTrigger.SkillTrigger_Hit_RemoveTargetBuff(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                    _dt.DamageType, _dt.Damage,
                    _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound
                ),
            }
        );

        // A plain SkillPerfBase with no SetNextSkill call, so no further stage is linked after
        // this sub-skill.
        subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);

        list.Add(subSkillBase);

        return list;
    }
}
