/*
 * Configures a rune skill of three falling sub-skills, each with a one-effect follow-up.
 * InitConfig sets _dt, including random enemy search, and registers it; GetFirstSkillBase then
 * builds every sub-skill from _dt. In each sub-skill, the cast and projectile effects run on
 * zero-time conditions. The init-position effect, flight, collision check and hit wait on the
 * sub-skill's Notify broadcast. AddChild attaches the follow-up through that sub-skill's
 * SkillPerf.
 */
using System;
using System.Collections.Generic;
using static MgrMusic;
using static SkillCollider;
using SkillTrigger;
using UnityEngine;
public class Skill_20000026 : SkillConfigBase_Abs {
    public const string ID = "20000026";

    public Skill_20000026() {
    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl) {
        List<SubSkillBase> outList = new List<SubSkillBase>();
        // Shared across the loop, so IDs stay distinct between sub-skills. Sub-skill 0 uses 1 and
        // 3 to 8, and sub-skill 1 uses 9 to 14.
        int triggerID = 1;
        int count = 3;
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
            temp.Add(new SkillTrigger_PlayFxBySearchType(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, "0" + "|" + 30 + "|" + 0, false, 0, _dt.RuneFxData.FxScale, 0, false, true));
            // This trigger and the three after it are all conditioned on the sub-skill's own
            // Notify broadcast, not on a timer.
            temp.Add(new SkillTrigger_PlayFxAtInitPos(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), "SB1_002", 1, Vector3.up * 3, false, _dt.RuneFxData.FxScale));
            temp.Add(new SkillTrigger_Fly(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), FlyType.DropFollow, new FlyAction.FlyParam_DropFollow(_dt.Speed, _dt.Distance, new Vector3(90, -180, -180)), 0.2f));
            temp.Add(new SkillTrigger_CheckCollider(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999));
            temp.Add(new SkillTrigger_Hit(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));
            subSkill.SetTriggers(temp.ToArray());
            // AddChild calls SetNextSkill on this SkillPerf, so it has to be assigned before
            // AddChild runs.
            subSkill.SkillPerf = new SkillPerfBase_DelayByFx(subSkill, 3, "SB1_003");
            // The three sub-skills get start values 0, 0.3 and 0.6.
            subSkill.SetStartParam(i * 0.3f);
            AddChild(subSkill.Ctrl, subSkill);
            outList.Add(subSkill);
        }
        return outList;
    }
    /// <summary>
    /// Builds a follow-up sub-skill that plays one effect with a zero offset string, then chains it
    /// after parent through parent.SkillPerf. Its ID is SkillId followed by "_1". Its trigger IDs
    /// restart at 1 and are separate from the caller's counter.
    /// </summary>
    void AddChild(CharacterBaseCtrl ctrl, SubSkillBase parent) {
        // 添加子技能
        SubSkillBase subSkill = new SubSkillBase();
        SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);  // 初始化技能目标
        subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + "_" + 1);
        parent.SetSkillTarget(skillTarget);
        List<SkillTriggerBase> temp = new List<SkillTriggerBase>();
        int triggerId = 0;
        temp.Add(new SkillTrigger_PlayFx(++triggerId, subSkill, new SkillTriggerCondition_Time(0), "SB1_004", "0|0|0", false, 1, _dt.RuneFxData.FxScale));
        subSkill.SetTriggers(temp.ToArray());
        // Links the child as the parent's next skill. The child's own SkillPerf, created just
        // after, receives an empty effect name.
        parent.SkillPerf.SetNextSkill(subSkill);
        subSkill.SkillPerf = new SkillPerfSpecial_NextSkill(subSkill, "");
    }

    public override void InitConfig() {
        _id = ID;
        PointerDt pointerDt = new PointerDt(global::PointerType.Fly, 100, 60);
        RuneFxData fxData = new RuneFxData("", "SB1_001", "", 0, 0, "Skill3");
        fxData.HitCount = 999;
        _dt = new RuneSkillData(_id, null, (FunctionType)FunctionType.Damage, DamageType.AttackPercent, 5, 3, pointerDt, fxData);
        // Random search mode is set on _dt before registration, so it is already in place for
        // every later cast.
        _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        // 跨文件更改写在这里
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
