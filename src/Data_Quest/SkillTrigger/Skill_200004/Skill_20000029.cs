/*
 * Configures a rune skill of ten falling strikes, started 0.3 apart, each chaining into two
 * follow-up sub-skills. Each strike runs cast and search-placed projectile effects on zero-time
 * conditions. After that, an init-position effect, DropFollow flight, collision check and hit wait
 * on the Notify broadcast. Each strike's SkillPerfSpecial_NextSkill is created before AddChild,
 * which registers both followers on it. The first follower repeats the collision check and hit
 * with the same damage data; the second only plays an effect after a 1.5 time condition.
 */
using System;
using System.Collections.Generic;
using static MgrMusic;
using static SkillCollider;
using SkillTrigger;
using UnityEngine;
public class Skill_20000029 : SkillConfigBase_Abs {
    public const string ID = "20000029";

    public Skill_20000029() {
    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl) {
        List<SubSkillBase> outList = new List<SubSkillBase>();
        // Shared across all ten strikes, so trigger IDs keep rising; the first strike uses 1 and 3
        // to 8.
        int triggerID = 1;
        int count = 10;
        for (int i = 0; i < count; i++) {
            SubSkillBase subSkill = new SubSkillBase();
            subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + i);
            SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkill.SetSkillTarget(skillTarget);
            List<SkillTriggerBase> temp = new List<SkillTriggerBase>();
            if (i == 0) {
                temp.Add(new SkillTrigger_PlaySound(triggerID++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1, SoundType.Sound3D));
            }
            temp.Add(new SkillTrigger_PlayCastFx(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Cast, Vector3.up, false, 1, true, true));
            // Same search-placed projectile as the three-strike skill, but the last argument is
            // false here.
            temp.Add(new SkillTrigger_PlayFxBySearchType(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, "0" + "|" + 30 + "|" + 0, false, 0, _dt.RuneFxData.FxScale, 0, false, false));
            temp.Add(new SkillTrigger_PlayFxAtInitPos(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), "SB1_002", 1, Vector3.up * 3, false, _dt.RuneFxData.FxScale));
            temp.Add(new SkillTrigger_Fly(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), FlyType.DropFollow, new FlyAction.FlyParam_DropFollow(_dt.Speed, _dt.Distance, new Vector3(90, -180, -180))));
            temp.Add(new SkillTrigger_CheckCollider(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999, 0.1f));
            temp.Add(new SkillTrigger_Hit(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));
            subSkill.SetTriggers(temp.ToArray());
            // Created with the "SB2_003" effect name. AddChild later attaches both followers to
            // this object, so it must exist before AddChild is called.
            subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill, "SB2_003");
            // Start values run 0, 0.3 and so on up to 2.7 for the tenth strike.
            subSkill.SetStartParam(i * 0.3f);
            outList.Add(subSkill);
            // Runs after the strike is added to outList. The followers are attached to that same
            // object, so the returned strike carries them.
            AddChild(ctrl, subSkill);
        }
        return outList;
    }
    /// <summary>
    /// 创建子技能 及 再次子技能中添加效果
    /// </summary>
    void AddChild(CharacterBaseCtrl ctrl, SubSkillBase parent) {
        // 添加子技能
        SubSkillBase subSkill = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);  // 初始化技能目标
        // The two followers get IDs of SkillId plus "_1" and "_2".
        subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "_" + 1);
        subSkill.SetSkillTarget(skillTarget);
        // One counter spans both followers: the first follower's triggers get 1 to 3, and the
        // second follower's effect gets 4. This counter is independent of the caller's triggerID.
        int triggerId = 0;
        {
            List<SkillTriggerBase> temp = new List<SkillTriggerBase>();
            temp.Add(new SkillTrigger_PlayFx(++triggerId, subSkill, new SkillTriggerCondition_Time(0), "SB2_002", "0|0|0", false, 0.5f, _dt.RuneFxData.FxScale));
            // Second damage stage: this follower checks collisions and applies a hit using the
            // strike's own DamageType, Damage, HitCount, hit effect and buffs. Both steps are
            // gated on the follower's Notify broadcast.
            temp.Add(new SkillTrigger_CheckCollider(++triggerId, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.3f));
            temp.Add(new SkillTrigger_Hit(++triggerId, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));
            subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill, "");
            subSkill.SetTriggers(temp.ToArray());
        }
        // 添加子技能
        SubSkillBase subSkill2 = new SubSkillBase();
        SkillTarget skillTarget2 = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);  // 初始化技能目标
        subSkill2.Init(ctrl, _dt.SkillId, _dt.SkillId + "_" + 2);
        subSkill2.SetSkillTarget(skillTarget2);
        {
            List<SkillTriggerBase> temp = new List<SkillTriggerBase>();
            // Waits on a 1.5 time condition, unlike the zero-time effect of the first follower.
            temp.Add(new SkillTrigger_PlayFx(++triggerId, subSkill2, new SkillTriggerCondition_Time(1.5f), "SB2_004", "0|0|0", false, 1, _dt.RuneFxData.FxScale));
            subSkill2.SetTriggers(temp.ToArray());
            subSkill2.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill2, "");
        }
        // Both followers are passed in one call, the damage follower first and then the
        // effect-only one.
        parent.SkillPerf.SetNextSkill(subSkill, subSkill2);
    }
    void AddChild2(CharacterBaseCtrl ctrl, SubSkillBase parent) {

    }

    public override void InitConfig() {
        _id = ID;
        PointerDt pointerDt = new PointerDt(global::PointerType.Fly, 100, 60);
        RuneFxData fxData = new RuneFxData("", "SB2_001", "", 0, 0, "Skill3");
        fxData.HitCount = 999;
        // Passes null for the buff argument, as the other damage skills here do.
        _dt = new RuneSkillData(_id, null, (FunctionType)FunctionType.Damage, DamageType.AttackPercent, 2, 6, pointerDt, fxData);
        _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        // 跨文件更改写在这里
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
