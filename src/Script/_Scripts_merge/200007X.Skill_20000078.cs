/*
 * Builds rune skill 20000078 as a volley of twelve sub-skills, one per projectile, returned
 * together in one list. Each fires 0.1 seconds after the one before, starting at 0.2, and
 * alternates its spawn offset left and right. Each flies in a line with reflection, checking
 * colliders and dealing hits on its own Notify broadcast. The first sub-skill also starts the
 * movement hold and the animation, and the last releases the hold, so the whole volley runs
 * between those two.
 */
using System;
using System.Collections.Generic;
using SkillTrigger;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

    public class Skill_20000078 : SkillConfigBase_Abs
    {
        public const string ID = "20000078";

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            // Number of sub-skills built; the first and last special cases below are keyed to
            // index 0 and count - 1.
            int count = 12;
            List<SubSkillBase> list = new List<SubSkillBase>();

            float time = 0;
            for (int i = 0; i < count; i++)
            {
                SubSkillBase subSkillBase = new SubSkillBase();
                subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
                // Example: i = 0 gives 0.2, i = 5 gives 0.7, and the last, i = 11, gives 1.3.
                time = 0.2f + i*0.1f;
                SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                    (SkillTargetEnum) _dt.RuneFxData.SkillTarget);
                subSkillBase.SetSkillTarget(target);
                List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
                // Ids restart at 1 for each sub-skill, so they are unique only within one
                // sub-skill.
                int triggerid = 1;
                // Only the first projectile starts the hold and the animation, so the animation
                // plays once for the whole volley.
                if (i == 0)
                {
                    triggers.Add(new SkillTrigger_AttackMoveHolding(triggerid++, subSkillBase,
                        new SkillTriggerCondition_Time(time), true, true, true));
                    triggers.Add(new SkillTrigger_PlayAnimation(triggerid++, subSkillBase,
                        new SkillTriggerCondition_Time(time), _dt.RuneFxData.Animation));
                    
                }
                // Aim runs again for every projectile at its own time, so each one aims as it
                // fires.
                triggers.Add(new SkillTrigger_AimTarget(triggerid++, subSkillBase,
                    new SkillTriggerCondition_Time(time),true,true,0,true));
                triggers.Add(new SkillTrigger_PlaySound(triggerid++, subSkillBase,
                    new SkillTriggerCondition_Time(time), _dt.RuneFxData.FxSound));
                // Even i spawns at x = -0.8 and odd i at 0.8, so i = 0 is on the left and i = 1 on
                // the right.
                triggers.Add(new SkillTrigger_PlayFx(triggerid++, subSkillBase,
                    new SkillTriggerCondition_Time(time), _dt.RuneFxData.Projectile, i % 2 == 0 ? "-0.8|0|0" : "0.8|0|0", false, 0f, _dt.RuneFxData.FxScale));
                // The last sub-skill, i = 11, releases the hold at 1.3 seconds, the same time its
                // projectile fires.
                if (i == count -1)
                {
                    triggers.Add(new SkillTrigger_AttackMoveHolding(triggerid++, subSkillBase,
                        new SkillTriggerCondition_Time(time), false, false, true));
                }
                triggers.Add(new SkillTrigger_EndTriggerForTime(triggerid++, subSkillBase,
                    new SkillTriggerCondition_Time(time),0.15f,false,""));
                // Flight starts on the Notify broadcast rather than at a fixed time, using
                // _dt.Speed and _dt.Distance.
                triggers.Add(new SkillTrigger_Fly(triggerid++, subSkillBase,
                    new SkillTriggerCondition_Broadcast(subSkillBase.Notify), FlyType.Line,
                    new FlyAction.FlyParam_Reflect(_dt.Speed,_dt.Distance,3,-1)));
                // This check uses Enter only, unlike the EnterAndStay checks of the other skills.
                triggers.Add(new SkillTrigger_CheckCollider(triggerid++, subSkillBase,
                    new SkillTriggerCondition_Broadcast(subSkillBase.Notify), SkillCollider.OnTriggerType.Enter, new int[] {12, 19, 20},
                    (SkillTargetEnum) _dt.RuneFxData.SkillTarget, 999, 0f));
                triggers.Add(new SkillTrigger_Hit(triggerid++, subSkillBase,
                    new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage,
                    _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray()));
                subSkillBase.SetTriggers(triggers.ToArray());
                subSkillBase.SkillPerf = new SkillPerf_NextSkill(subSkillBase);
                list.Add(subSkillBase);
            }


            return list;
        }




        public override void InitConfig()
        {
            _id = ID;
            BuffRuneData runeBuffData = new BuffRuneData();
            PointerDt pointerDt = new PointerDt(PointerType.Fly, 20, 40);
            RuneFxData runeFxData = new RuneFxData("", "109059_1", "", 0, 0, "Skill3", "0|0|0");
            runeFxData.HitCount = 999;
            _dt = new RuneSkillData(_id, runeBuffData, FunctionType.Function, DamageType.AttackPercent, 1, 12, pointerDt, runeFxData);
            _dt.IgnoreInitCd = true;
            ParseSkillTxt.Instance.RuneSkillDic.Add(_id, _dt);
            ParseSkillTxt.Instance.AddConfig(_id, this);
        }


    }
