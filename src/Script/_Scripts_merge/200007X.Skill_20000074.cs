/*
 * Builds rune skill 20000074 as a single timed sub-skill. InitConfig fills _dt and registers this
 * config with ParseSkillTxt. GetFirstSkillBase then reads _dt to assemble the sub-skill, so
 * InitConfig has to run before it. The sub-skill holds movement and starts the animation, aim and
 * effect at time 0. Collision checks wait for the "StartAttack" animation condition, and hits are
 * dealt on the sub-skill's Notify broadcast.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

    public class Skill_20000074 : SkillConfigBase_Abs
    {
        public const string ID = "20000074";

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            int triggerid = 1;

            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase subSkillBase = new SubSkillBase();
            // The instance id is the skill id with "1" appended, so "20000074" becomes
            // "200000741".
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkillBase.SetSkillTarget(target);
            // Every timed trigger here starts at 0 except the sound, which waits FxDelay.
            // Collision checks wait for the "StartAttack" animation condition, so damage follows
            // the animation rather than the cast start. Hit deals _dt's damage type, damage, hit
            // count and buff list on each Notify broadcast.
            subSkillBase.SetTriggers(
                new SkillTrigger_AttackMoveHolding(triggerid++,subSkillBase, new SkillTriggerCondition_Time(0),true,true,true),
                new SkillTrigger_PlaySound(triggerid++, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),_dt.RuneFxData.FxSound),
                new SkillTrigger_PlayAnimation(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0),_dt.RuneFxData.Animation),
                new SkillTrigger_AimTarget(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0),true,false,0,true),
                new SkillTrigger_PlayFx(++triggerid, subSkillBase, new SkillTriggerCondition_Time(0),_dt.RuneFxData.Projectile,_dt.RuneFxData.Position, true, 1f, _dt.RuneFxData.FxScale),
                new SkillTrigger_CheckCollider(++triggerid, subSkillBase, new SkillTriggerCondition_AnimaFinish(subSkillBase.Ctrl,"StartAttack"), SkillCollider.OnTriggerType.EnterAndStay, new int[] {12, 19, 20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 999, 0),
                new SkillTrigger_Hit(++triggerid, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray())
                );
            subSkillBase.SkillPerf = new SkillPerf_NextSkill(subSkillBase);

            list.Add(subSkillBase);


            return list;
        }


        public override void InitConfig()
        {
            _id = ID;
            BuffRuneData runeBuffData = new BuffRuneData();
            PointerDt pointerDt = new PointerDt(PointerType.SelfArea, 8, 8);
            RuneFxData runeFxData = new RuneFxData("", "109058_3", "", 1f, 0, "Skill1", "0|0|0");
            // HitCount is set on the effect data before it is handed to RuneSkillData, so the Hit
            // trigger reads 999.
            runeFxData.HitCount = 999;
            _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Function, DamageType.AttackPercent, 1, 6, pointerDt, runeFxData);
            _dt.IgnoreInitCd = true;
            // The data and this config are both registered under the same id, "20000074".
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
            ParseSkillTxt.Instance.AddConfig(_id, this);
        }



    }
