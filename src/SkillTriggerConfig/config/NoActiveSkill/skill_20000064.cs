/*
 * Registers a sword skill whose single sub-skill plays a sound, spawns an effect at a fixed
 * position, rotates it, checks colliders and hits through a sword-specific Hit trigger. InitConfig
 * builds and registers _dt, which GetFirstSkillBase then reads. The list it returns holds one
 * sub-skill with no next skill linked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 横斩
/// </summary>
public class Skill_20000064 : SkillTrigger.SkillConfigBase_Abs
{
    public const string ID = "20000064";

    public override void InitConfig()
    {
        _id = ID;

        var buff = new BuffRuneData();

        // This Vacuum effect lasts 0.3 with effectValue 4. The Hit_BigSword trigger below is given
        // an empty effect array rather than _dt.BuffList.
        buff.SetDamageBuff(new SkillEffect[]
        {
            new SkillEffect()
            {
                buffTarget = SkillEffect.BuffTargetType.Beattacker,
                effectType = SkillEffectType.Vacuum,
                effectTime = 0.3f, //持续时间
                effectInterval = -1, //作用间隔
                buffProbability = 100, //命中概率
                SuperpositionMax = 1, //叠加层数
                damageType = DamageType.AttackPercent, //buff攻击类型
                effectValue = 4, //攻击倍率
                FxName = "",
            }
        });

        var pt = new PointerDt(PointerType.Fly, 10f, 30F);

        //fx表现
        var fx = new RuneFxData("", "109051", "109051_hit", 0f, 0f, "", "0|0|0", 0, 2f);
        // This HitCount of 999 goes to Hit_BigSword.
        fx.HitCount = 999;


        _dt = new RuneSkillData(
            _id,
            buff,
            FunctionType.Damage, DamageType.AttackPercent, 2f, 7f,
            pt,
            fx
        );

        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
        BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.AddConfig(_id, this);
    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
    {
        var list = new List<SubSkillBase>();
        SubSkillBase subSkillBase = new SubSkillBase();
        // Both id arguments are the plain SkillId here, without the + 0 or + 1 used by other
        // skills.
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId);

        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        subSkillBase.SetSkillTarget(skillTarget);


        // Counting from 0 with ++index numbers the triggers 1 to 5.
        int index = 0;
        List<SkillTrigger.SkillTriggerBase> triggerBaseList = new List<SkillTrigger.SkillTriggerBase>();

        triggerBaseList.Add(new SkillTrigger_PlaySound(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
            _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D
        ));

        // The position is the literal "0|0|0" rather than RuneFxData.Position, and 5f is passed
        // where the other skills pass values from 0 to 3.
        triggerBaseList.Add(new SkillTrigger_PlayFx(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(0),
            _dt.RuneFxData.Projectile, "0|0|0", false, 5f, _dt.RuneFxData.FxScale, 0, false));

        // The rotation trigger gets 540f and -1f and starts on the Notify broadcast.
        triggerBaseList.Add(new SkillTrigger_BigSwordRotation(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            540f, -1f));

        triggerBaseList.Add(new SkillTrigger_CheckCollider(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            SkillCollider.OnTriggerType.EnterAndStay,
            new[] { 12, 19, 20 },
            (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.1f)
        );

        // No effects are passed, so this hit does not carry _dt.BuffList.
        triggerBaseList.Add(new SkillTrigger.SkillTrigger_Hit_BigSword(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            _dt.DamageType, _dt.Damage,
            _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, new SkillEffect[] { }, _dt.RuneFxData.HitSound)
        );


        subSkillBase.SetTriggers(triggerBaseList.ToArray());

        subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);

        list.Add(subSkillBase);

        return list;
    }
}
