/*
 * Defines a rune skill built from two rings of projectile sub-skills placed around the caster.
 * GetFirstSkillBase makes 20 ring sub-skills, and Tornado then appends 5 more to the same list,
 * giving 25 in total. Each sub-skill plays an effect at an offset on a circle of radius 5 and
 * follows the attacker. It turns the effect 90 degrees past its radial angle, flies it in a line,
 * then checks colliders and hits. InitConfig sets the damage buffs, hit count and random search
 * type. It has to run first, because both builders read _dt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000057 : SkillTrigger.SkillConfigBase_Abs
{
    public const String ID = "20000057";

    public Skill_20000057() { }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var result = new List<SubSkillBase>();

        #region Start A
        // One counter is declared outside the loop, so order ids keep growing across the ring
        // sub-skills. i=0 takes 1 for the sound and then 3 to 8; i=1 takes 9 to 14.
        var orderId_StartA = 1;
        var starNum = 20;
        // 360 / 20 gives 18 degrees between neighbouring projectiles.
        float angleOffset = 360f / starNum;
        Vector3 originalOffset = new Vector3(5f, 0, 0);
        for (int i = 0; i < starNum; i++)
        {
            SubSkillBase subSkill_StartA = new SubSkillBase();
            // Ids are the skill id with the loop index appended. Tornado appends the index plus
            // "_2", so ring and tornado ids never coincide.
            subSkill_StartA.Init(ctrl, _dt.SkillId, _dt.SkillId + i);
            var skillTarget_StartA = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);//施法者自己
            subSkill_StartA.SetSkillTarget(skillTarget_StartA);

            int layer = ctrl.gameObject.layer;
            List<SkillTrigger.SkillTriggerBase> triggerSkill = new List<SkillTrigger.SkillTriggerBase>();
            // The sound is added only to the first sub-skill, so the ring plays it once rather
            // than 20 times.
            if (i == 0)//只执行一次
                triggerSkill.Add(new SkillTrigger_PlaySound(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));

            // This rotates (5, 0, 0) about the y axis by i*18 degrees. For i=0 the offset stays
            // (5, 0, 0), which is written as "5|0|0" in the position string below.
            var effectOffset = Quaternion.Euler(0, (i * angleOffset), 0) * originalOffset;
            triggerSkill.Add(new SkillTrigger_PlayCastFx(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Time(0f), _dt.RuneFxData.Cast, Vector3.up, false, 1f, true, true));
            // The delay is staggered by 0.05 s per index, so the effects appear around the ring
            // from 0.1 s (i=0) to 1.05 s (i=19).
            triggerSkill.Add(new SkillTrigger_PlayFx(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Time(0.1f + 0.05f * i), _dt.RuneFxData.Projectile, effectOffset.x + "|0|" + effectOffset.z, false, 5f, _dt.RuneFxData.FxScale, 0f, false));
            // The following, rotation, flight, collider and hit triggers all wait on this
            // sub-skill's Notify broadcast.
            triggerSkill.Add(new SkillTrigger_FollowAtker(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), effectOffset, false, 1.1f, 1f));
            // Adding 90 degrees to the radial angle turns the effect perpendicular to its offset
            // from the caster. The start and end rotations are identical.
            triggerSkill.Add(new SkillTrigger_FxRotation(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), Quaternion.Euler(0, (i * angleOffset) + 90, 0), Quaternion.Euler(0, (i * angleOffset) + 90, 0),0.1f, 0f));
            // Speed and distance come from _dt, unlike Tornado, which fixes them at 4 and 15.
            triggerSkill.Add(new SkillTrigger_Fly(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 1.2f, true, false));//不免疫地形
            triggerSkill.Add(new SkillTrigger_CheckCollider(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.3f, 0f, false));
            // Ring hits use the full _dt.Damage and pass an empty effect array, so they apply no
            // buffs.
            triggerSkill.Add(new SkillTrigger_Hit(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, new SkillEffect[0], _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            subSkill_StartA.SetTriggers(triggerSkill.ToArray());
            subSkill_StartA.SkillPerf = new SkillPerfBase(subSkill_StartA);
            result.Add(subSkill_StartA);
        }
        #endregion

        // Tornado appends to the same list after the 20 ring sub-skills, so their order is ring
        // first, then tornadoes.
        Tornado(result, ctrl);
        return result;
    }

    /// <summary>
    /// Appends five sub-skills that use the same placement scheme as the ring. Each uses the
    /// "109045" effect and fixed flight parameters. Its hits deal a tenth of _dt.Damage and carry
    /// _dt.BuffList.
    /// </summary>
    private void Tornado(List<SubSkillBase> skillList, CharacterBaseCtrl ctrl)
    {
        #region Start A
        var orderId_StartA = 1;
        var starNum = 5;
        // 360 / 5 gives 72 degrees between neighbouring effects.
        float angleOffset = 360f / starNum;
        Vector3 originalOffset = new Vector3(5f, 0, 0);
        for (int i = 0; i < starNum; i++)
        {
            SubSkillBase subSkill_StartA = new SubSkillBase();
            subSkill_StartA.Init(ctrl, _dt.SkillId, _dt.SkillId + i + "_2");
            var skillTarget_StartA = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);//施法者自己
            subSkill_StartA.SetSkillTarget(skillTarget_StartA);
            int layer = ctrl.gameObject.layer;
            List<SkillTrigger.SkillTriggerBase> triggerSkill = new List<SkillTrigger.SkillTriggerBase>();
            // The counter restarts at 1 here, so tornado order ids run 1, 3 to 7, then 8 to 13,
            // and so on, independent of the ring's ids.
            if (i == 0)//只执行一次
                triggerSkill.Add(new SkillTrigger_PlaySound(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));

            var effectOffset = Quaternion.Euler(0, (i * angleOffset), 0) * originalOffset;
            // The delays run from 0.1 s (i=0) to 0.3 s (i=4).
            triggerSkill.Add(new SkillTrigger_PlayFx(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Time(0.1f + 0.05f * i), "109045", effectOffset.x + "|0|" + effectOffset.z, false, 0f, 1f, 0f, false));
            triggerSkill.Add(new SkillTrigger_FollowAtker(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), effectOffset, false, 1.1f, 1f));
            triggerSkill.Add(new SkillTrigger_FxRotation(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), Quaternion.Euler(0, (i * angleOffset) + 90, 0), Quaternion.Euler(0, (i * angleOffset) + 90, 0), 0.1f, 0f));
            triggerSkill.Add(new SkillTrigger_Fly(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), FlyType.Line, new FlyAction.FlyParam(4, 15), 1.2f, true, false));//不免疫地形
            triggerSkill.Add(new SkillTrigger_CheckCollider(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.5f, 0f, false));
            // The damage is scaled by 0.1f, and the effects are a copy of _dt.BuffList taken when
            // this list is built.
            triggerSkill.Add(new SkillTrigger_Hit(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), _dt.DamageType, _dt.Damage * 0.1f, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            subSkill_StartA.SetTriggers(triggerSkill.ToArray());
            subSkill_StartA.SkillPerf = new SkillPerfBase(subSkill_StartA);
            skillList.Add(subSkill_StartA);
        }
        #endregion
    }

    /// <summary>
    /// Builds _dt with the damage buffs below, sets HitCount on the effect data before passing it
    /// in, and switches the search type to Random before registering.
    /// </summary>
    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        // Both effects target the one being attacked, with probability 100, a duration of 1 and an
        // interval of 0.01.
        buffRune.SetDamageBuff(new SkillEffect[] {
           new SkillEffect(){
                effectType = SkillEffectType.Tornado,
                buffProbability = 100,
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                SuperpositionMax = 1,
                effectTime = 1,
                effectInterval = 0.01f,
                effectValue = 0, FxName = String.Empty
            },
            new SkillEffect(){
                buffProbability = 100,
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.SpeedDown,
                effectTime = 1,
                effectInterval = 0.01f,
                damageType = DamageType.Fixed,
                effectValue = -1,FxName = "",
                SuperpositionMax = 1
            },
        });
        PointerDt pointDt = new PointerDt(PointerType.Fly, 30, 90);
        RuneFxData runeFxData = new RuneFxData("", "SB5_001", "109019", 0f, 0, "Skill3", "0|0|0", 0, 1f);
        // This is set on the local runeFxData before _dt is built from it. Both builders then read
        // it through _dt.RuneFxData.HitCount.
        runeFxData.HitCount = 999;
        _dt = new RuneSkillData(_id, buffRune, FunctionType.Damage, DamageType.AttackPercent, 3, 15f, pointDt, runeFxData);
        // The search type is changed after construction but before registration, so the registered
        // data has it set to Random.
        _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
