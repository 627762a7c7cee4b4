/*
 * Builds rune skill 20000076, a charge attack. The sub-skill holds movement and plays sound,
 * animation and aim. On the "StartAttack" animation condition it spawns the effect and starts a
 * charge over _dt.Distance, while a sprint collider check waits on the Notify broadcast.
 * InitConfig fills _dt, including an attacker speed buff, and must run before GetFirstSkillBase
 * reads it.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

    public class Skill_20000076 : SkillConfigBase_Abs
    {
        public const string ID = "20000076";

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            int triggerid = 1;

            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase subSkillBase = new SubSkillBase();
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            subSkillBase.SetSkillTarget(target);
            // The holding trigger's first flag is false here, where the similar skills pass true.
            // The effect and the charge share the same "StartAttack" condition, so they start
            // together. The effect scale is read from _dt.FxScale rather than from RuneFxData. No
            // Hit trigger is added in this list; the sprint collider check receives 0.3f and false
            // alongside the shared collider settings.
            subSkillBase.SetTriggers(
                new SkillTrigger_AttackMoveHolding(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0),false,true,true),
                new SkillTrigger_PlaySound(triggerid++, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound),
                new SkillTrigger_PlayAnimation(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation),
                new SkillTrigger_AimTarget(triggerid++, subSkillBase, new SkillTriggerCondition_Time(0), true, false, 0, true),
                new SkillTrigger_PlayFx(triggerid++, subSkillBase, new SkillTriggerCondition_AnimaFinish(subSkillBase.Ctrl,"StartAttack"), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0f, _dt.FxScale),
                new SkillTrigger_CheckCollider_Sprint(++triggerid, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.EnterAndStay, new int[] {12, 19, 20}, (SkillTargetEnum)_dt.RuneFxData.SkillTarget, 0.3f, 0, false),
                new SkillTrigger_Charge_Fire(triggerid++, subSkillBase, new SkillTriggerCondition_AnimaFinish(subSkillBase.Ctrl,"StartAttack"),_dt.Distance,false)
                );
            subSkillBase.SkillPerf = new SkillPerf_NextSkill(subSkillBase);
            
            SubSkillBase nextSkillBase = new SubSkillBase();
            nextSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
            // This target uses SkillTargetEnum.Enemy with the false flag instead of the rune
            // data's target kind.
            nextSkillBase.SetSkillTarget(new SkillTarget(Vector3.zero,Vector3.zero,"0",SkillTargetEnum.Enemy,false));

            list.Add(subSkillBase);
            return list;
        }

        public override void InitConfig()
        {
            _id = ID;
            BuffRuneData runeBuffData = new BuffRuneData();
            // The buff's skillId is built from _id, so _id must be assigned above it; here it
            // reads "20000076_32". The buff targets the attacker with SpeedUp, effectValue 8,
            // fixed damage type, 100 probability and SuperpositionMax 1.
            runeBuffData.SetFunctionBuff(new SkillEffect(){skillId = _id+"_"+32,buffTarget = SkillEffect.BuffTargetType.Atker,effectType = SkillEffectType.SpeedUp,effectTime = -1,effectInterval = -1,effectDis = 0,damageType = DamageType.Fixed,effectValue = 8,buffProbability = 100,FxName = "109058_2",SuperpositionMax = 1});
            PointerDt pointerDt = new PointerDt(PointerType.Appoint, 8, 40);
            RuneFxData runeFxData = new RuneFxData("", "109058_2_1", "", 1f, 0, "Skill3", "0|0|0",0, 1.9f);
            // IgnoreInitCd is not set here, unlike the sibling rune skills.
            _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Function, DamageType.AttackPercent, 1, 6, pointerDt, runeFxData);
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
            ParseSkillTxt.Instance.AddConfig(_id, this);
        }


    }
