/*
 * Registers a trap skill whose single sub-skill plays a sound, spawns an effect, rotates it,
 * checks colliders and hits with a Fear effect. GetFirstSkillBase is declared before InitConfig
 * but depends on the _dt that InitConfig builds, so InitConfig must run first. The returned list
 * holds one sub-skill with no next skill linked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 痛苦陷阱
/// </summary>
public class Skill_20000061 : SkillTrigger.SkillConfigBase_Abs
{
    public const string
        ID = "20000061";

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> list = new List<SubSkillBase>();

        SubSkillBase subSkillBase = new SubSkillBase();
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + 1);

        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        subSkillBase.SetSkillTarget(skillTarget);

        // The post-increment leaves index at 2 and the first pre-increment makes it 3, so the
        // triggers are numbered 1, 3, 4, 5, 6.
        int index = 1;
        // The sound waits FxDelay, but the effect starts at time 0. The rotation trigger, with
        // 360f and 3, fires on the Notify broadcast along with the collider check and the hit.
        subSkillBase.SetTriggers(
            new SkillTrigger.SkillTriggerBase[]
            {
                new SkillTrigger_PlaySound(
                    index++, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                    _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D
                ),
                
                new SkillTrigger_PlayFx(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(0),
                    _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 3, _dt.RuneFxData.FxScale, 0),


                new SkillTrigger_FxRotation_Speed(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                    360f, 3),

                new SkillTrigger_CheckCollider(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                    SkillCollider.OnTriggerType.EnterAndStay,
                    new[] { 12, 19, 20 },
                    (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999f
                ),

                new SkillTrigger.SkillTrigger_Hit(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                    _dt.DamageType, _dt.Damage,
                    _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound,
                    BodyBips.BodyEffectRoot
                ),
            }
        );

        subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);

        list.Add(subSkillBase);

        return list;
    }

    public override void InitConfig()
    {
        _id = ID;

        var buff = new BuffRuneData();
        //恐惧
        buff.SetDamageBuff(new SkillEffect[]
        {
            new SkillEffect()
            {
                // Fear lasts 3 with a 0.01 interval and stacks at most once, and it shows the
                // effect named by FxName.
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.Fear,
                effectTime = 3f, //持续时间
                effectInterval = 0.01f, //作用间隔
                buffProbability = 100, //命中概率
                SuperpositionMax = 1, //叠加层数
                FxName = "109049",
            }
        });


        var pt = new PointerDt(PointerType.SelfArea, 2f, 12f);

        //fx表现
        var fx = new RuneFxData("", "109049_1", "", 0f, 0f, "Skill2_Cast", "0|0|0", 0, 2.5f);
        // This HitCount of 999 goes to the Hit trigger.
        fx.HitCount = 999;

        _dt = new RuneSkillData(
            _id,
            buff,
            FunctionType.Damage, DamageType.AttackPercent, 1f, 8f,
            pt,
            fx
        );

        // IgnoreInitCd is set after the RuneSkillData constructor but before registration, so the
        // registered _dt already carries it.
        _dt.IgnoreInitCd = true;


        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }
}
