/*
 * Defines a single-step rune skill that fires one projectile in a line and freezes what it hits.
 * InitConfig sets a Freeze damage buff, the hit count, a camera shake and IgnoreInitCd, then
 * registers the data. GetFirstSkillBase builds one sub-skill from that data, so it depends on
 * InitConfig having run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SkillTrigger;

public class Skill_20000058 : SkillTrigger.SkillConfigBase_Abs
{
    public const String ID = "20000058";
    public Skill_20000058() { }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var result = new List<SubSkillBase>();

        #region Start A
        SubSkillBase subSkill_StartA = new SubSkillBase();
        subSkill_StartA.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
        // The target type comes from RuneFxData.SkillTarget and is shared with the collider check
        // below.
        var skillTarget_StartA = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);//施法者自己
        subSkill_StartA.SetSkillTarget(skillTarget_StartA);
        // The sound takes order id 1 with a post-increment, and later triggers use pre-increment,
        // so the remaining five get 3 to 7.
        var orderId_StartA = 1;
        // Both effects start at 0.2 s. Flight, collider check and hit wait on Notify. The flight
        // distance is fixed at 14, while its speed comes from _dt. Hits carry _dt.BuffList.
        subSkill_StartA.SetTriggers(
            new SkillTrigger_PlaySound(orderId_StartA++, subSkill_StartA, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D),
            new SkillTrigger_PlayFx(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Time(0.2f), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0f, _dt.RuneFxData.FxScale, 0f, true),
            new SkillTrigger_PlayFxAtAtkPos(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Time(0.2f), "109046", 1.5f,Vector3.up,false,false,Vector3.one, false),//施法前摇特效
            new SkillTrigger_Fly(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, 14), 0f, true, false),//不免疫地形
            new SkillTrigger_CheckCollider(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.2f, 0f, false),
            new SkillTrigger_Hit(++orderId_StartA, subSkill_StartA, new SkillTriggerCondition_Broadcast(subSkill_StartA.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot)
            );
        // Unlike the melee skills, this sub-skill ends with plain SkillPerfBase and no next-skill
        // step.
        subSkill_StartA.SkillPerf = new SkillPerfBase(subSkill_StartA);
        #endregion

        result.Add(subSkill_StartA);
        return result;
    }

    public override void InitConfig()
    {
        _id = ID;
        var buffRune = new BuffRuneData();
        // One Freeze effect on the one being attacked, with duration 1, interval -1 and
        // probability 100.
        buffRune.SetDamageBuff(new SkillEffect[] {
           new SkillEffect(){
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.Freeze,
                effectTime = 1,
                effectInterval = -1,
                buffProbability = 100,
                SuperpositionMax = 1,
                FxName = String.Empty
            },
        });
        PointerDt pointDt = new PointerDt(PointerType.Fly, 13.5f, 999);
        RuneFxData runeFxData = new RuneFxData("", "109046_Collider", "109019", 0, 0f,"Skill2_Cast", "0|0|0", 0, 1f);
        // Set before _dt is built, so _dt.RuneFxData.HitCount reads it back in GetFirstSkillBase.
        runeFxData.HitCount = 999;
        _dt = new RuneSkillData(_id, buffRune, FunctionType.Damage, DamageType.AttackPercent, 6, 15, pointDt, runeFxData);
        // The camera shake and IgnoreInitCd are applied to _dt after construction and before
        // registration, so the registered entry includes both.
        _dt.SetCameraShake(GameCamera.SkillShakeType.Hit,0,0.3f,0.2f);
        _dt.IgnoreInitCd = true;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
