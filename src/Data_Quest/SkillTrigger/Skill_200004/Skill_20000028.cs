/*
 * Configures a rune skill that rings the caster with twenty projectiles at radius 5, 18 degrees
 * apart, which then use Line flight. No start parameter is set; each projectile effect waits on
 * its own time condition instead. So the ring fills in one item every 0.05 after an initial 0.1.
 * Each sub-skill follows the attacker at its ring offset and is rotated to face outward. It then
 * flies and checks collisions before the hit, with these later steps all conditioned on its Notify
 * broadcast.
 */
using System;
using System.Collections.Generic;
using static MgrMusic;
using static SkillCollider;
using SkillTrigger;
using UnityEngine;
public class Skill_20000028 : SkillConfigBase_Abs {
    public const string ID = "20000028";

    public Skill_20000028() {
    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl) {
        List<SubSkillBase> outList = new List<SubSkillBase>();
        int triggerID = 1;
        int count = 20;
        // 360 / 20 gives 18 degrees between neighbours, so twenty items close the full circle.
        float itemAngle = 360.0f / count;
        Vector3 pos = new Vector3(5, 0, 0);
        for (int i = 0; i < count; i++) {
            SubSkillBase subSkill = new SubSkillBase();
            subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + i);
            SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkill.SetSkillTarget(skillTarget);
            int layerMask = ctrl.gameObject.layer;
            List<SkillTriggerBase> temp = new List<SkillTriggerBase>();
            if (i == 0) {
                temp.Add(new SkillTrigger_PlaySound(triggerID++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1, SoundType.Sound3D));
            }
            // Rotates (5, 0, 0) by i * 18 degrees about Y. i = 0 gives (5, 0, 0), and i = 5 gives
            // about (0, 0, -5), since Unity's Y rotation turns +X toward -Z.
            Vector3 _pos = Quaternion.Euler(0, i * itemAngle, 0) * pos;
            temp.Add(new SkillTrigger_PlayCastFx(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Cast, Vector3.up, false, 1, true, true));
            // The delay is 0.1 + 0.05 * i: 0.1 for the first item and 1.05 for the twentieth.
            temp.Add(new SkillTrigger_PlayFx(++triggerID, subSkill, new SkillTriggerCondition_Time(0.1f + 50 / 1000f * i), _dt.RuneFxData.Projectile, _pos.x + "|0" + "|" + _pos.z, false, 5, _dt.RuneFxData.FxScale));

            // Uses the same ring offset as the effect above, so the projectile stays at its ring
            // slot while following the attacker.
            temp.Add(new SkillTrigger_FollowAtker(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), _pos, false, 1.1f, 1));
            // A yaw of angle + 90 turns the forward axis (0, 0, 1) onto the offset direction. At i
            // = 0 the yaw is 90, and forward becomes (1, 0, 0), pointing away from the ring's
            // centre. The start and end rotations are equal.
            temp.Add(new SkillTrigger_FxRotation(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), Quaternion.Euler(0, i * itemAngle + 90, 0), Quaternion.Euler(0, i * itemAngle + 90, 0), 0.1f));
            temp.Add(new SkillTrigger_Fly(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 1.2f));
            temp.Add(new SkillTrigger_CheckCollider(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.3f));
            temp.Add(new SkillTrigger_Hit(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));
            subSkill.SetTriggers(temp.ToArray());
            // A plain SkillPerfBase is used, so no follow-up skill is chained.
            subSkill.SkillPerf = new SkillPerfBase(subSkill);
            outList.Add(subSkill);
        }
        return outList;
    }
    public override void InitConfig() {
        _id = ID;
        PointerDt pointerDt = new PointerDt(global::PointerType.Fly, 30, 90);
        RuneFxData fxData = new RuneFxData("", "SB5_001", "109019", 0, 0, "Skill3");
        fxData.HitCount = 999;
        _dt = new RuneSkillData(_id, null, (FunctionType)FunctionType.Damage, DamageType.AttackPercent, 3, 15, pointerDt, fxData);
        _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        // 跨文件更改写在这里
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
