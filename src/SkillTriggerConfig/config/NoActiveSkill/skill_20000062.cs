/*
 * Registers a poison skill that fires six projectiles in a ring, each applying a poison
 * damage-over-time effect on hit. GetFirstSkillBase returns all six sub-skills directly, one per
 * direction, with no next-skill chaining. Only the first projectile carries the cast sound and the
 * cast effect. One index counter runs across the whole loop, so every trigger of every projectile
 * gets a distinct number. InitConfig must have built _dt first, since each sub-skill reads it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 毒云
/// </summary>
public class Skill_20000062 : SkillTrigger.SkillConfigBase_Abs
{
    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        List<SubSkillBase> list = new List<SubSkillBase>();

        // This counter is shared by all six iterations. Iteration i = 0 uses 1 to 7, i = 1
        // continues with 8 to 12, and each later iteration takes the next five numbers.
        int index = 1;

        // With 6 lines the angle span is 60 degrees, so the directions sit at 0, 60, 120, 180, 240
        // and 300.
        int lineCount = 6;
        //出射角度
        float angleSpan = (360f / lineCount);
        Vector3 dir = new Vector3(1, 0, 0);
        for (int i = 0; i < lineCount; i++)
        {
            // Each projectile gets SkillId + i, for i from 0 to 5, as its second id, and it has no
            // use limits.
            SubSkillBase subSkillBase = new SubSkillBase(); // 待机六个飞行道具
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + i);
            subSkillBase.SetUseLimits(SubSkillBase.UseLimits.None);

            // The first vector carries the yaw i * angleSpan, for example (0, 120, 0) when i = 2.
            SkillTarget skillTarget = new SkillTarget(new Vector3(0,  i * angleSpan, 0), Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
            subSkillBase.SetSkillTarget(skillTarget);

            List<SkillTrigger.SkillTriggerBase> triggerBaseList = new List<SkillTrigger.SkillTriggerBase>();

            // Only the first projectile plays the sound and the cast effect, so they happen once
            // rather than six times.
            if (i == 0)
            {
                triggerBaseList.Add(new SkillTrigger_PlaySound(
                    index++, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                    _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D
                )); 
                
                triggerBaseList.Add(new SkillTrigger_PlayCastFx(
                    ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(0),
                    _dt.RuneFxData.Cast, Vector3.up, false, 1, true, true));
            }

            // This rotates (1, 0, 0) about Y. For i = 1 (60 degrees) the result is about (0.5, 0,
            // -0.866).
            Vector3 dir2 = Quaternion.Euler(0, i * angleSpan, 0) * dir;

            // The direction goes in as an "x|1|z" string built by concatenating floats, for
            // example "1|1|0" when i = 0.
            triggerBaseList.Add(new SkillTrigger_PlayFx(
                ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(0),
                _dt.RuneFxData.Projectile, dir2.x + "|1|" + dir2.z, false, 0, _dt.RuneFxData.FxScale, 0, false));


            // The projectile flies in a straight line using _dt.Speed and _dt.Distance, starting
            // on the Notify broadcast.
            triggerBaseList.Add(new SkillTrigger_Fly(
                ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance)));

            // The last collider argument here is 0.3f, compared with 999f in the area skills.
            triggerBaseList.Add(new SkillTrigger_CheckCollider(
                ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                SkillCollider.OnTriggerType.EnterAndStay,
                new[] { 12, 19, 20 },
                (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.3f
                ));

            triggerBaseList.Add(new SkillTrigger.SkillTrigger_Hit(
                ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                _dt.DamageType, _dt.Damage,
                _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound,
                BodyBips.BodyEffectRoot));

            subSkillBase.SetTriggers(triggerBaseList.ToArray());

            subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);

            list.Add(subSkillBase);
        }


        return list;
    }

    public override void InitConfig()
    {
        _id = "20000062";

        var buff = new BuffRuneData();
        //中毒
        buff.SetDamageBuff(new SkillEffect[]
        {
            new SkillEffect()
            {
                // The poison has no end time (-1), ticks every 0.25 and uses effectValue 0.25.
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.PoisonDot_SSS,
                effectTime = -1f, //持续时间
                effectInterval = 0.25f, //作用间隔
                buffProbability = 100, //命中概率
                SuperpositionMax = 1, //叠加层数
                damageType = DamageType.AttackPercent, //buff攻击类型
                effectValue = 0.25f, //攻击倍率
                FxName = "109053_1",
                
            }
        });


        var pt = new PointerDt(PointerType.Fly, 14f, 20f);

        //fx表现
        var fx = new RuneFxData("", "109053_2", "", 0f, 0f, "", "0|0|0");
        // This HitCount of 1 goes to each projectile's Hit trigger.
        fx.HitCount = 1;

        _dt = new RuneSkillData(
            _id,
            buff,
            FunctionType.Damage, DamageType.AttackPercent, 0.25f, 12f,
            pt,
            fx
        );

        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }
}
