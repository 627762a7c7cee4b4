/*
 * Configures a rune skill that spawns twenty sub-skills on a widening spiral around the caster.
 * InitConfig must run first, because GetFirstSkillBase reads every value it uses from _dt.
 * InitConfig fills _dt with damage, pointer, effect and camera-shake settings, then registers both
 * the data and this instance with ParseSkillTxt. In each sub-skill, timed triggers start the cast
 * effects. The flight, collision check and hit triggers wait on that sub-skill's Notify broadcast.
 */
using System.Collections.Generic;
using static MgrMusic;
using static SkillCollider;
using SkillTrigger;
using UnityEngine;
public class Skill_20000025 : SkillConfigBase_Abs {
    public const string ID = "20000025";

    public Skill_20000025() {
    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl) {
        List<SubSkillBase> outList = new List<SubSkillBase>();
        // Declared outside the loop, so trigger IDs keep rising across all twenty sub-skills. The
        // first sub-skill uses 1 and 3 to 7, and the second uses 8 to 12.
        int triggerID = 1;
        int count = 20;
        Vector3 pos = new Vector3(0.3f, 0, 0);
        for (int i = 0; i < count; i++) {
            SubSkillBase subSkill = new SubSkillBase();
            subSkill.Init(ctrl, _dt.SkillId, _dt.SkillId + i);
            SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkill.SetSkillTarget(skillTarget);
            int layerMask = ctrl.gameObject.layer;
            List<SkillTriggerBase> temp = new List<SkillTriggerBase>();
            // The radius grows by 0.3 per index and the next line turns the point by 40 degrees
            // per index about Y. So i = 0 sits at (0.3, 0, 0) and i = 1 sits at radius 0.6 turned
            // 40 degrees. The angle repeats every nine items while the radius keeps growing.
            pos = new Vector3(0.3f + 0.3f * i, 0, 0);
            Vector3 _pos = Quaternion.Euler(0, i * 40, 0) * pos;
            // Only the first sub-skill gets the cast sound, delayed by FxDelay; the other nineteen
            // add no sound trigger.
            if (i == 0) {
                temp.Add(new SkillTrigger_PlaySound(triggerID++, subSkill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1, SoundType.Sound3D));
            }
            temp.Add(new SkillTrigger_PlayCastFx(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Cast, Vector3.up, false, 1, true, true));
            // The rotated point is passed as an "x|0|z" string, so its height is dropped.
            temp.Add(new SkillTrigger_PlayFxAtTargetPos(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, _pos.x + "|0" + "|" + _pos.z, false, 0, _dt.RuneFxData.FxScale));
            temp.Add(new SkillTrigger_Fly(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), FlyType.DropDown, new FlyAction.FlyParam(_dt.Speed, _dt.Distance)));
            temp.Add(new SkillTrigger_CheckCollider(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 2));
            temp.Add(new SkillTrigger_Hit(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));
            subSkill.SetTriggers(temp.ToArray());
            subSkill.SkillPerf = new SkillPerfBase_DelayByFx(subSkill, 3, "SB1_003");
            // The start parameter grows by 0.05 per index: 0 for the first sub-skill and 0.95 for
            // the twentieth.
            subSkill.SetStartParam(i * 0.05f);
            outList.Add(subSkill);
        }
        return outList;
    }

    public override void InitConfig() {
        _id = ID;
        PointerDt pointerDt = new PointerDt(global::PointerType.Fly, 200, 30);
        RuneFxData fxData = new RuneFxData("", "SB3_001", "109019", 0, 0, "Skill3");
        // HitCount is raised on the effect data before it is handed to RuneSkillData. Every Hit
        // trigger reads it back through _dt.RuneFxData.HitCount.
        fxData.HitCount = 999;
        _dt = new RuneSkillData(_id, null, (FunctionType)FunctionType.Damage, DamageType.AttackPercent, 2, 10, pointerDt, fxData);
        _dt.SetCameraShake(GameCamera.SkillShakeType.Fire, 0.1f, 0.2f, 0.3f);
        // The data is registered under the same _id set above, before the config instance itself.
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        // 跨文件更改写在这里
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
