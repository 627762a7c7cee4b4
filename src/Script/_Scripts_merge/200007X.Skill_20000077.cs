/*
 * Builds rune skill 20000077, a blink-and-strike. The caster is hidden, flashed to a random point
 * and shown again after a random delay. It then aims, animates and spawns the effect; collision
 * checks wait for the "StartAttack" animation condition and hits come on the Notify broadcast.
 * Both random values are drawn on each GetFirstSkillBase call, so each cast gets a new point and
 * delay. InitConfig must run first because the builder reads _dt.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

    public class Skill_20000077 : SkillConfigBase_Abs
    {
        public const string ID = "20000077";

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            int triggerid = 1;

            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase subSkillBase = new SubSkillBase();
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkillBase.SetSkillTarget(target);
            // Random.Range with two ints returns 0 to 359. Forward is rotated by that yaw about
            // the vertical axis and scaled by 4, giving a point 4 units away on a flat circle; a
            // yaw of 90 gives (4, 0, 0).
            Vector3 rndpos = Quaternion.Euler(0, Random.Range(0, 360), 0) * Vector3.forward * 4;
            // Integer Random.Range(4, 12) yields 4 to 11, so time runs from 0.4 to 1.1 seconds,
            // always after the flash at 0.1.
            float time = Random.Range(4, 12) * 0.1f;
            // Timeline for time = 0.7: hide and cast effect at 0, flash at 0.1, show again and aim
            // at 0.7, animation and effect at 0.8. Collision then waits for "StartAttack", and
            // hits wait for Notify.
            subSkillBase.SetTriggers(
                new SkillTrigger_AttackMoveHolding(triggerid++,subSkillBase, new SkillTriggerCondition_Time(0),true,true,true),
                new SkillTrigger_PlaySound(triggerid++, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound),
                new SkillTrigger_PlayCastFx(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0),"109031_Hit2"),
                new SkillTrigger_ActiveSelf(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0), false, 17),
                new SkillTrigger_FlashToPosition(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0.1f), false,true,rndpos),
                new SkillTrigger_ActiveSelf(triggerid++, subSkillBase, new SkillTriggerCondition_Time(time), true, 12),
                new SkillTrigger_AimTarget(triggerid++, subSkillBase, new SkillTriggerCondition_Time(time)),
                new SkillTrigger_PlayAnimation(triggerid++, subSkillBase, new SkillTriggerCondition_Time(time+0.1f), _dt.RuneFxData.Animation),
                new SkillTrigger_PlayFx(triggerid++, subSkillBase, new SkillTriggerCondition_Time(time+0.1f), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, true, 0.8f, _dt.RuneFxData.FxScale),
                new SkillTrigger_CheckCollider(triggerid++, subSkillBase, new SkillTriggerCondition_AnimaFinish(subSkillBase.Ctrl,"StartAttack"), SkillCollider.OnTriggerType.EnterAndStay, new int[] {12, 19, 20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999, 0f),
                new SkillTrigger_Hit(triggerid++, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray())
                );
            subSkillBase.SkillPerf = new SkillPerf_NextSkill(subSkillBase);

            list.Add(subSkillBase);


            return list;
        }

        public override void InitConfig()
        {
            _id = ID;
            BuffRuneData runeBuffData = new BuffRuneData();
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, 8, 30);
            RuneFxData runeFxData = new RuneFxData("", "109059_3", "", 0, 0, "Skill1", "0|0|0");
            // Set before RuneSkillData is built, so the Hit trigger reads 999.
            runeFxData.HitCount = 999;
            _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Function, DamageType.AttackPercent, 1, 4, pointerDt, runeFxData);
            _dt.IgnoreInitCd = true;
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
            ParseSkillTxt.Instance.AddConfig(_id, this);
        }


    }
