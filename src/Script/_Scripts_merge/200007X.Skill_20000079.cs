/*
 * Builds rune skill 20000079. Its sub-skill starts with an AttackAround trigger at time 0, then
 * waits on a "PlayAnim" broadcast through Notify before aiming and animating. When the
 * "StartAttack" animation condition is met it spawns the effect and starts the end trigger.
 * Collider checks and hits run on the Notify broadcast. InitConfig must run first because the
 * builder reads _dt.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

    public class Skill_20000079 : SkillConfigBase_Abs
    {
        public const string ID = "20000079";

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            
            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase subSkillBase = new SubSkillBase();
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkillBase.SetSkillTarget(target);
            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            int id = 1;
            triggers.Add(new SkillTrigger_AttackAround(id++,subSkillBase,new SkillTriggerCondition_Time(0)));
            // Aim and animation share the "PlayAnim" broadcast condition, so they start only after
            // that notification, not at a fixed time.
            triggers.Add(new SkillTrigger_AimTarget(id++, subSkillBase, new SkillTriggerCondition_BroadCondition(subSkillBase.Notify,"PlayAnim"), true, false, 0, true));
            triggers.Add(new SkillTrigger_PlayAnimation(id++, subSkillBase, new SkillTriggerCondition_BroadCondition(subSkillBase.Notify, "PlayAnim"), _dt.RuneFxData.Animation));//播放动画
            // The effect and the end trigger below share the "StartAttack" condition, built from
            // ctrl directly.
            triggers.Add(new SkillTrigger_PlayFx(id++, subSkillBase, new SkillTriggerCondition_AnimaFinish(ctrl,"StartAttack"), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, true, 1f, _dt.RuneFxData.FxScale));
            // This check passes 1 where the sibling skills pass 999, and uses Enter only.
            triggers.Add(new SkillTrigger_CheckCollider(id++,subSkillBase,new SkillTriggerCondition_Broadcast(subSkillBase.Notify),SkillCollider.OnTriggerType.Enter,new int[] {12, 19, 20},(SkillTargetEnum)_dt.RuneFxData.SkillTarget,1,0));
            triggers.Add(new SkillTrigger_Hit(id++,subSkillBase,new SkillTriggerCondition_Broadcast(subSkillBase.Notify),_dt.DamageType,_dt.Damage,_dt.RuneFxData.HitCount,_dt.RuneFxData.Hit,_dt.BuffList.ToArray()));
            // The end trigger receives 1f and "Run" and fires on the same "StartAttack" condition
            // as the effect.
            triggers.Add(new SkillTrigger_EndTriggerForTime(id++, subSkillBase, new SkillTriggerCondition_AnimaFinish(ctrl, "StartAttack"), 1f, false, "Run"));
        subSkillBase.SetTriggers(triggers.ToArray());
            
            subSkillBase.SkillPerf = new SkillPerf_NextSkill(subSkillBase);

            list.Add(subSkillBase);


            return list;
        }

        public override void InitConfig()
        {
            _id = ID;
            BuffRuneData runeBuffData = new BuffRuneData();
            PointerDt pointerDt = new PointerDt(PointerType.Fly, 20, 40);
            RuneFxData runeFxData = new RuneFxData("", "109060", "", 0, 0, "Skill1Cast", "0|0|0");
            runeFxData.HitCount = 999;
            _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Function, DamageType.AttackPercent, 1, 4, pointerDt, runeFxData);
            _dt.IgnoreInitCd = true;
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
            ParseSkillTxt.Instance.AddConfig(_id, this);
        }


    }
