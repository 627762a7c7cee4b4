/*
 * Builds rune skill 20000075 in two stages: a cast sub-skill, and a follow-up sub-skill attached
 * through the cast's SkillPerfFly_NextSkill performance. Both builders read _dt, so InitConfig
 * must run first. In the cast stage, sound and animation wait FxDelay and movement is held. The
 * projectile effect spawns when the "StartAttack" animation condition is met, CurveDrop waits on
 * the Notify broadcast, and the hold is released once "EndAttack" finishes. The follow-up stage
 * spawns its own effect and deals damage on its own Notify broadcast.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

    public class Skill_20000075 : SkillConfigBase_Abs
    {
        public const string ID = "20000075";

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            int triggerid = 1;
            SubSkillBase subSkillBase = new SubSkillBase();
            // Unlike the other rune skills here, the cast instance uses the bare skill id with no
            // suffix.
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId);
            SkillTarget target0 = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkillBase.SetSkillTarget(target0);
            List<SkillTriggerBase> triggerlist = new List<SkillTriggerBase>();
            triggerlist.Add(new SkillTrigger_PlaySound(triggerid++, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
            triggerlist.Add(new SkillTrigger_PlayAnimation(++triggerid, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Animation));
            triggerlist.Add(new SkillTrigger_AttackMoveHolding(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0),true,true,true));
            triggerlist.Add(new SkillTrigger_AimTarget(++triggerid, subSkillBase, new SkillTriggerCondition_Time(0)));
            // The effect is spawned at the fixed offset "0|1|2.3" instead of
            // _dt.RuneFxData.Position, and only after the "StartAttack" animation condition is
            // met.
            triggerlist.Add(new SkillTrigger_PlayFx(++triggerid, subSkillBase, new SkillTriggerCondition_AnimaFinish(subSkillBase.Ctrl,"StartAttack"), _dt.RuneFxData.Projectile, "0|1|2.3"));
            triggerlist.Add(new SkillTrigger_CurveDrop(++triggerid, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify)));
            // Fired at time 0 with "EndAttack", so the end animation is queued as soon as the
            // stage starts.
            triggerlist.Add(new SkillTrigger_EndTriggerForAni(++triggerid, subSkillBase, new SkillTriggerCondition_Time(0), "EndAttack",false));

            // This holding trigger passes false, false, true and fires when "EndAttack" finishes.
            // It pairs with the true, true, true hold added above, so movement stays held for the
            // whole throw.
            triggerlist.Add(new SkillTrigger_AttackMoveHolding(++triggerid, subSkillBase, new SkillTriggerCondition_AnimaFinish(subSkillBase.Ctrl, "EndAttack"), false, false, true));
            subSkillBase.SetTriggers(triggerlist.ToArray());
            subSkillBase.SkillPerf = new SkillPerfFly_NextSkill(subSkillBase,"");
            (subSkillBase.SkillPerf as SkillPerfFly_NextSkill).SetNextSkill(GetNextSkill(subSkillBase,ctrl));
            list.Add(subSkillBase);

            return list;
        }

        /// <summary>
        /// Builds the follow-up stage as a one-element array. Its sub-skill is created with the
        /// false constructor flag and the instance id skill id plus "_2", e.g. "20000075_2".
        /// </summary>
        public SubSkillBase[] GetNextSkill(SubSkillBase parent, CharacterBaseCtrl ctrl)
        {

            List<SubSkillBase> publicSkillBases = new List<SubSkillBase>();
            SubSkillBase publicskillBase = new SubSkillBase(false);
            publicskillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "_2");
            SkillTarget target0 = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            publicskillBase.SetSkillTarget(target0);
            publicskillBase.SetSkillTarget(target0);
            List<SkillTriggerBase> triggerlist = new List<SkillTriggerBase>();
            int id = 0;
            // The effect starts at time 0, so it appears as soon as this stage begins, offset by
            // "0|0.5|0".
            triggerlist.Add(new SkillTrigger_PlayFx(++id, publicskillBase, new SkillTriggerCondition_Time(0), "109058_1_1", "0|0.5|0",false, 1, 2, 0, false));
            // Collision and hit both wait on this stage's own Notify, not on the parent's.
            triggerlist.Add(new SkillTrigger_CheckCollider(++id, publicskillBase, new SkillTriggerCondition_Broadcast(publicskillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] {12, 19, 20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999, 0f));
            // An empty effect array is passed, so this stage's hits apply no buffs, unlike the
            // skills that pass _dt.BuffList.
            triggerlist.Add(new SkillTrigger_Hit(++id, publicskillBase, new SkillTriggerCondition_Broadcast(publicskillBase.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, new SkillEffect[0]));
            publicskillBase.SetTriggers(triggerlist.ToArray());
            // A plain SkillPerfBase is used here, so the chain of stages ends at this one.
            publicskillBase.SkillPerf = new SkillPerfBase(publicskillBase);
            publicSkillBases.Add(publicskillBase);
            return publicSkillBases.ToArray();
            
        }

        public override void InitConfig()
        {
            _id = ID;
            BuffRuneData runeBuffData = new BuffRuneData();
            PointerDt pointerDt = new PointerDt(PointerType.Fly, 20, 30);
            RuneFxData runeFxData = new RuneFxData("", "109058_1", "", 0, 0, "Skill2", "0|0|0");
            runeFxData.HitCount = 999;
            // FunctionType.Damage is used here, while the sibling skills pass
            // FunctionType.Function.
            _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Damage, DamageType.AttackPercent, 1, 4, pointerDt, runeFxData);
            _dt.IgnoreInitCd = true;
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
            ParseSkillTxt.Instance.AddConfig(_id, this);
        }


    }
