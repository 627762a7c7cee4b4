/*
 * Registers a damage rune skill and builds it as a chain of seven projectile segments that run one
 * after another. InitConfig fills _dt and registers it with the ParseSkillTxt singleton, and every
 * sub-skill built later reads _dt, so InitConfig has to run before GetFirstSkillBase.
 * GetFirstSkillBase builds a head sub-skill and returns only that one. NormalChain hangs six more
 * sub-skills behind it through SetNextSkill, so the later segments are reached only through each
 * SkillPerf's next-skill link.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 远程烈炎1段
/// </summary>
public class Skill_20000059 : SkillTrigger.SkillConfigBase_Abs
{
    public const string ID = "20000059";

    public override void InitConfig()
    {
        _id = ID;

        var buff = new BuffRuneData();

        var pt = new PointerDt(PointerType.Fly, 20f, 20f);

        //fx表现
        var fx = new RuneFxData("", "109047_001", "BlueHit_001", 0f, 0f, "", "0|0|0");
        // This HitCount of 1 goes to the Hit trigger of every segment, the head and the chained
        // ones alike.
        fx.HitCount = 1;


        _dt = new RuneSkillData(
            _id,
            buff,
            FunctionType.Damage, DamageType.AttackPercent, 4f, 12f,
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

        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
        subSkillBase.SetSkillTarget(skillTarget);

        // The head passes _dt.SkillId + 0 as its second id, and the chained segments pass + 1.
        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + 0);

        list.Add(subSkillBase);


        List<SkillTrigger.SkillTriggerBase> triggerBaseList = new List<SkillTrigger.SkillTriggerBase>();
        int index = 0;

        // The head numbers its triggers with ++index, giving 1, 2, 3. Its effect waits FxDelay,
        // while the chained effects start at time 0.
        triggerBaseList.Add(new SkillTrigger_PlayFx(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
            _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale, 0, true));

        // The follow and Hit triggers start on the sub-skill's own Notify broadcast, not on a
        // timer.
        triggerBaseList.Add(new SkillTrigger_CurveVerticalFollow(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            0.8f, 4));

        triggerBaseList.Add(new SkillTrigger.SkillTrigger_Hit(
            ++index, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            _dt.DamageType, _dt.Damage,
            _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound,
            BodyBips.BodyEffectRoot));

        subSkillBase.SetTriggers(triggerBaseList.ToArray());

        // SkillPerf must be assigned before NormalChain runs, because NormalChain calls
        // SetNextSkill on the parent's SkillPerf.
        subSkillBase.SkillPerf = new SkillPerfSingleChain_Once(subSkillBase, 0f, 10f);

        // A remainCount of 6 gives six chained segments. The calls run with 6, 5, 4, 3, 2 and 1,
        // and the call with 1 stops because 1 - 1 is not above 0.
        NormalChain(ctrl, subSkillBase, 6);

        return list;
    }

    /// <summary>
    /// Builds one segment that reuses the parent's SkillTarget, links it as the parent's next
    /// skill, and recurses while remainCount - 1 stays above 0. A remainCount of 1 or less still
    /// builds and links exactly one segment.
    /// </summary>
    public void NormalChain(CharacterBaseCtrl ctrl, SubSkillBase parentSkill, int remainCount)
    {
        SubSkillBase subSkillBase = new SubSkillBase();
        subSkillBase.SetSkillTarget(parentSkill.SkillTarget);

        subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + 1);


        List<SkillTrigger.SkillTriggerBase> triggerBaseList = new List<SkillTrigger.SkillTriggerBase>();
        // Here index++ numbers the triggers 0, 1, 2, unlike the head's 1, 2, 3.
        int index = 0;
        triggerBaseList.Add(new SkillTrigger_PlayFx(
            index++, subSkillBase, new SkillTrigger.SkillTriggerCondition_Time(0),
            _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.RuneFxData.FxScale, 0));

        // Chained segments pass 0.5f and 3 here, where the head passes 0.8f and 4.
        triggerBaseList.Add(new SkillTrigger_CurveVerticalFollow(
            index++, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            0.5f, 3));

        triggerBaseList.Add(new SkillTrigger.SkillTrigger_Hit(
            index++, subSkillBase, new SkillTrigger.SkillTriggerCondition_Broadcast(subSkillBase.Notify),
            _dt.DamageType, _dt.Damage,
            _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound,
            BodyBips.BodyEffectRoot));
        
        subSkillBase.SetTriggers(triggerBaseList.ToArray());

        subSkillBase.SkillPerf = new SkillPerfSingleChain_Once(subSkillBase, 0f, 10f);

        // The caller has already set the parent's SkillPerf. This segment's own SkillPerf is set
        // just above, which it needs because the recursive call below uses this segment as the
        // parent.
        parentSkill.SkillPerf.SetNextSkill(subSkillBase);
        
        if (remainCount - 1 > 0)
        {
            NormalChain(ctrl, subSkillBase, remainCount - 1);
        }
    }
}
