/*
 * Registers a two-stage skill that drops eight line effects onto points near the middle of the
 * screen, then gives each line a follow-up stage that deals damage. GetFirstSkillBase finds impact
 * points by raycasting from the main camera and calls DrawLine once per line. DrawLine builds a
 * first stage that applies the Vacuum and DelayDamage effects with zero direct damage. It links,
 * through SetNextSkill, a second stage built by NextSkill that deals _dt.Damage. The _time field
 * ties the line effect's duration to the durations of both effects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 飞雪
/// </summary>
public class Skill_20000065 : SkillTrigger.SkillConfigBase_Abs
{
    /// <summary>
    /// The field initializer sets this before InitConfig runs, so InitConfig can use it for both
    /// effect durations, and DrawLine passes it as the line effect's time. Changing it changes all
    /// three together.
    /// </summary>
    private float _time = 1.2f;

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var list = new List<SubSkillBase>();
        // Starts at the origin and keeps the last successful hit. A missed raycast reuses the
        // previous point, or Vector3.zero if the very first cast misses.
        Vector3 centerPoint = Vector3.zero;
        for (int i = 0; i < 8; i++)
        {
            if (i % 2 == 0) // 一半
            {
                RaycastHit hit;
                // Casts from a random screen position inside the middle third of each axis, for
                // example x from about 639 to 1279 on a 1920-wide screen. The ray reaches up to
                // 999 and tests mask 1 << 18 only, and it needs a camera tagged MainCamera.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Random.Range(Screen.width * 0.333f, Screen.width * 0.666f), Random.Range(Screen.height * 0.333f, Screen.height * 0.666f), 0)), out hit, 999f, 1 << 18))
                {
                    centerPoint = hit.point;
                }
            }

            DrawLine(ctrl, list, centerPoint, i * 0.05f);
        }
        
        return list;
    }

    /// <summary>
    /// Appends one first-stage sub-skill to firstList and gives it a freshly built second stage.
    /// The second stage is reached only through that link, not through the returned list.
    /// </summary>
    private void DrawLine(CharacterBaseCtrl ctrl, List<SubSkillBase> firstList, Vector3 centerPoint, float delayTime)
    {
        SubSkillBase subSkillBase = new SubSkillBase();
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId);

        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        subSkillBase.SetSkillTarget(skillTarget);

        int index = 0;
        List<SkillTrigger.SkillTriggerBase> triggerBaseList = new List<SkillTrigger.SkillTriggerBase>();

        triggerBaseList.Add(new SkillTrigger_PlaySound(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(delayTime),
            _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D
        ));

        // The sound and the line effect both wait delayTime, so each line starts as one staggered
        // unit.
        triggerBaseList.Add(new SkillTrigger_LineFx(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(delayTime),
            _dt.RuneFxData.Projectile, centerPoint, _time));
 
        triggerBaseList.Add(new SkillTrigger_CheckCollider(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            SkillCollider.OnTriggerType.EnterAndStay,
            new[] { 12, 19, 20 },
            (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999f));

        
        // With direct damage 0f and an empty hit effect name, this stage's hit carries only
        // _dt.BuffList, which holds the Vacuum and DelayDamage effects.
        triggerBaseList.Add(new SkillTrigger.SkillTrigger_Hit(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            _dt.DamageType, 0f, _dt.RuneFxData.HitCount, "", _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound,
            BodyBips.BodyEffectRoot)
        );
        

        subSkillBase.SetTriggers(triggerBaseList.ToArray());
        subSkillBase.SkillPerf = new SkillPerfDelayDamage(subSkillBase);

        // SkillPerf has to be assigned on the line above before SetNextSkill is called on it.
        subSkillBase.SkillPerf.SetNextSkill(NextSkill(ctrl));
        firstList.Add(subSkillBase);
    }

    /// <summary>
    /// Builds the follow-up stage. Its sound and effect start at time 0 relative to the stage's own
    /// start, followed by a collider check and a Hit with _dt.Damage and no effects.
    /// </summary>
    private SubSkillBase NextSkill(CharacterBaseCtrl ctrl)
    {
        SubSkillBase subSkillBase = new SubSkillBase();
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId);

        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        subSkillBase.SetSkillTarget(skillTarget);

        int index = 0;
        List<SkillTrigger.SkillTriggerBase> triggerBaseList = new List<SkillTrigger.SkillTriggerBase>();

        triggerBaseList.Add(new SkillTrigger_PlaySound(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(0),
            _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D
        ));

        triggerBaseList.Add(new SkillTrigger_PlayFx(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(0),
            _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0.5f, _dt.RuneFxData.FxScale));

        triggerBaseList.Add(new SkillTrigger_CheckCollider(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            SkillCollider.OnTriggerType.EnterAndStay,
            new[] { 12, 19, 20 },
            (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999f));
        
        // An empty effect array is passed, so the Vacuum and DelayDamage effects are applied only
        // by the first stage's hit.
        triggerBaseList.Add(new SkillTrigger.SkillTrigger_Hit(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            _dt.DamageType, _dt.Damage,
            _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, new SkillEffect[] { }, _dt.RuneFxData.HitSound,
            BodyBips.BodyEffectRoot)
        );

        subSkillBase.SetTriggers(triggerBaseList.ToArray());

        subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);
        return subSkillBase;
    }

    public override void InitConfig()
    {
        _id = "20000065";

        var buff = new BuffRuneData();
        // The second effect is DelayDamage with effectValue 4, also lasting _time. Its FxName
        // matches the hit effect name passed to RuneFxData below.
        buff.SetDamageBuff(new SkillEffect[]
        {
            new SkillEffect()
            {
                // The Vacuum effect lasts _time (1.2) to match the line effect's duration.
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.Vacuum,
                effectTime = _time, //持续时间
                effectInterval = -1, //作用间隔
                buffProbability = 100, //命中概率
                SuperpositionMax = 1, //叠加层数
                damageType = DamageType.AttackPercent, //buff攻击类型
                effectValue = 1, //攻击倍率
                FxName = "",
            },
            new SkillEffect()
            {
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.DelayDamage,
                effectTime = _time, //持续时间
                effectInterval = -1, //作用间隔
                buffProbability = 100, //命中概率
                SuperpositionMax = 1, //叠加层数
                damageType = DamageType.AttackPercent, //buff攻击类型
                effectValue = 4, //攻击倍率
                FxName = "109054_hit",
            }
        });

        var pt = new PointerDt(PointerType.Fly, 10f, 30F);

        //fx表现
        var fx = new RuneFxData("", "109054", "109054_hit", 0f, 0f, "", "0|0|0", 0, 2f);
        // This HitCount of 999 goes to both stages' Hit triggers.
        fx.HitCount = 999;


        _dt = new RuneSkillData(
            _id,
            buff,
            FunctionType.Damage, DamageType.AttackPercent, 4f, 10f,
            pt,
            fx
        );
        // A Fire camera shake with 0f, 0.3f and 0.3f is attached to _dt before registration.
        _dt.SetCameraShake(GameCamera.SkillShakeType.Fire, 0f, 0.3f, 0.3f);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }
}
