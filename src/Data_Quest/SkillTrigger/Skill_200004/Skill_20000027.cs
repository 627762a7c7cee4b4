/*
 * Configures a rune skill that fires ten Line-flight projectiles, each placed through a
 * screen-position effect at a different offset. InitConfig fills _dt with damage, effect names,
 * camera shake and random search, then registers it. GetFirstSkillBase reads _dt for every
 * trigger. Cast and projectile effects start on zero-time conditions, while flight, collision and
 * hit wait on the sub-skill's Notify broadcast. A plain SkillPerfBase drives each sub-skill, with
 * no follow-up skill.
 */
using System;
using System.Collections.Generic;
using static MgrMusic;
using static SkillCollider;
using SkillTrigger;
using UnityEngine;
public class Skill_20000027 : SkillConfigBase_Abs {
    public const string ID = "20000027";

    public Skill_20000027() {
    }

    public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl) {
        List<SubSkillBase> outList = new List<SubSkillBase>();
        // Kept outside the loop so trigger IDs stay unique across all ten sub-skills; the first
        // sub-skill takes 1 and 3 to 7.
        int triggerID = 1;
        int count = 10;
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
            // The third offset component is 7 - 2i: 7 for the first projectile, 1 for the fourth
            // and -11 for the tenth. This spaces the ten projectiles two units apart along that
            // axis.
            temp.Add(new SkillTrigger_PlayFxByScreenPos(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, "0|0|" + (7 + i * -2.0f), new Vector3(0, 90, 0), false, 0, _dt.RuneFxData.FxScale, 0, true));
            temp.Add(new SkillTrigger_PlayCastFx(++triggerID, subSkill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Cast, Vector3.up, false, 1, true, true));
            // Line flight uses Speed and Distance from _dt, plus the extra 0 and two false
            // arguments that the other skills do not pass.
            temp.Add(new SkillTrigger_Fly(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 0, false, false));
            temp.Add(new SkillTrigger_CheckCollider(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.2f));
            temp.Add(new SkillTrigger_Hit(++triggerID, subSkill, new SkillTriggerCondition_Broadcast(subSkill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound));
            subSkill.SetTriggers(temp.ToArray());
            subSkill.SkillPerf = new SkillPerfBase(subSkill);
            // Start values run 0, 0.1, 0.2 and so on up to 0.9 for the tenth projectile.
            subSkill.SetStartParam(i * 0.1f);
            outList.Add(subSkill);
        }
        return outList;
    }
    public override void InitConfig() {
        _id = ID;
        PointerDt pointerDt = new PointerDt(global::PointerType.Fly, 60, 150);
        // This RuneFxData call takes three extra arguments beyond the sibling skills' six:
        // "0|0|0", 0 and 2.
        RuneFxData fxData = new RuneFxData("", "SB4_001", "109019", 0, 0, "Skill3", "0|0|0", 0, 2f);
        fxData.HitCount = 999;
        _dt = new RuneSkillData(_id, null, (FunctionType)FunctionType.Damage, DamageType.AttackPercent, 5, 25, pointerDt, fxData);
        // Camera shake uses the Hit type here, where the first skill uses Fire.
        _dt.SetCameraShake(GameCamera.SkillShakeType.Hit, 0, 0.4f, 0.3f);
        _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
        ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
        // 跨文件更改写在这里
        ParseSkillTxt.Instance.AddConfig(_id, this);
    }
}
