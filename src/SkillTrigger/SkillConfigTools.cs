/*
 * Static helpers that turn a RuneSkillData into ready-to-run SubSkillBase objects. Each builds a
 * skill, gives it a SkillTarget, calls Init with the skill id plus a suffix character, fills an
 * ordered trigger array and attaches a SkillPerf object. NormalPrejectile and
 * NormalPassiveProperty return a one-element list for the caller. NormalChain and FlashChain
 * return nothing; they hang new skills off an existing parent through
 * parentSkill.SkillPerf.SetNextSkill, so the parent's SkillPerf must already be assigned. The
 * class keeps no state of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillConfigTools
    {
        /// <summary>
        /// Builds one straight-line projectile skill, and the euler argument becomes the target's
        /// first vector so callers can angle each shot. The sound trigger is added only when
        /// FxSound is non-empty, which leaves a gap at trigger number 1. The hit trigger gets a
        /// literal 999 where the chain builders pass HitCount.
        /// </summary>
        public static List<SubSkillBase> NormalPrejectile(RuneSkillData dt, CharacterBaseCtrl ctrl, Vector3 euler)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase skill = new SubSkillBase();
            SkillTarget target = new SkillTarget(euler, Vector3.zero, "0", (SkillTargetEnum)dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(target);
            skill.Init(ctrl, dt.SkillId, dt.SkillId + "1");
            list.Add(skill);
            List<SkillTriggerBase> trigger = new List<SkillTriggerBase>();
            if (!string.IsNullOrEmpty(dt.RuneFxData.FxSound))
            {
                trigger.Add(new SkillTrigger_PlaySound(1, skill, new SkillTriggerCondition_Time(dt.RuneFxData.FxDelay), dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound2D));
            }
            trigger.Add(new SkillTrigger_PlayFx(2, skill, new SkillTriggerCondition_Time(0), dt.RuneFxData.Projectile,dt.RuneFxData.Position ,false,0, dt.RuneFxData.FxScale));
            // Flight, collision and hit all take a condition built on this skill's own Notify
            // rather than a time condition, so they are bound to this skill instance.
            trigger.Add(new SkillTrigger_Fly(3, skill, new SkillTriggerCondition_Broadcast(skill.Notify), FlyType.Line, new FlyAction.FlyParam(dt.Speed, dt.Distance), 0, true));
            trigger.Add(new SkillTrigger_CheckCollider(4, skill, new SkillTriggerCondition_Broadcast(skill.Notify), SkillCollider.OnTriggerType.Enter, new int[] { (int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal, (int)BodyBips.BodyDefault }, (SkillTargetEnum)dt.RuneFxData.SkillTarget));
            trigger.Add(new SkillTrigger_Hit(5, skill, new SkillTriggerCondition_Broadcast(skill.Notify), dt.DamageType, dt.Damage, 999, dt.RuneFxData.Hit, dt.BuffList.ToArray() , dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            skill.SetTriggers(trigger.ToArray());
            // SkillPerf is assigned after SetTriggers, and the chain helpers below read
            // parentSkill.SkillPerf, so a skill used as a parent needs this set first.
            skill.SkillPerf = new SkillPerfBase(skill);

            return list;
        }

        /// <summary>
        /// Appends a chain of follow-up projectiles. Each call makes one skill that reuses the
        /// parent's SkillTarget, registers it as the parent's next skill, then recurses with the
        /// new skill as the parent. The skill is made before the count is checked. So remainCount 3
        /// yields three linked skills (calls with 3, 2 and 1), and a remainCount of 1, 0 or below
        /// still yields one.
        /// </summary>
        public static void NormalChain(CharacterBaseCtrl ctrl, RuneSkillData _dt, SubSkillBase parentSkill, int remainCount)
        {
            SubSkillBase skill3 = new SubSkillBase();
            skill3.SetSkillTarget(parentSkill.SkillTarget);
            skill3.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            //触发器
            List<SkillTriggerBase> trigger3 = new List<SkillTriggerBase>();
            trigger3.Add(new SkillTrigger_PlayFx(2, skill3, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.RuneFxData.FxScale));
            trigger3.Add(new SkillTrigger_Fly(3, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), FlyType.Line, new FlyAction.FlyParam(_dt.Speed, _dt.Distance),0,true));
            trigger3.Add(new SkillTrigger_CheckCollider(4, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), SkillCollider.OnTriggerType.Enter, new int[] { (int)BodyBips.BodyMiddle, (int)BodyBips.BodyNormal, (int)BodyBips.BodyDefault }, (SkillTargetEnum)_dt.RuneFxData.SkillTarget));
            trigger3.Add(new SkillTrigger_Hit(5, skill3, new SkillTriggerCondition_Broadcast(skill3.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            skill3.SetTriggers(trigger3.ToArray());
            // The recursive call below attaches the following link through this SkillPerfFlyChain.
            skill3.SkillPerf = new SkillPerfFlyChain(skill3);
            parentSkill.SkillPerf.SetNextSkill(skill3);

            if (remainCount - 1 > 0)
            {
                NormalChain(ctrl, _dt, skill3, remainCount - 1);
            }
        }
        /// <summary>
        /// Every recursive call here passes the same parent, so each new skill goes to that
        /// parent's SetNextSkill; remainCount 3 makes three calls on one parent. Init gets the
        /// suffix "2".
        /// </summary>
        public static void FlashChain(SubSkillBase parent, RuneSkillData _dt, CharacterBaseCtrl ctrl, int remainCount)
        {
            SubSkillBase skill2 = new SubSkillBase();
            skill2.SetSkillTarget(parent.SkillTarget);
            skill2.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");
            parent.SkillPerf.SetNextSkill(skill2);
            //触发器
            List<SkillTriggerBase> trigger2 = new List<SkillTriggerBase>();
            
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                trigger2.Add(new SkillTrigger_PlaySound(1, skill2, new SkillTriggerCondition_Time(0), _dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound2D));
            }
            trigger2.Add(new SkillTrigger_PlayFx(2, skill2, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.RuneFxData.FxScale));
            // HitCount goes to both the connect trigger and the hit trigger, keeping the two
            // counts equal, and the hit trigger's effect string is empty.
            trigger2.Add(new SkillTrigger_FxConnectTarget(3, skill2, new SkillTriggerCondition_Broadcast(skill2.Notify), 0.4f, _dt.RuneFxData.HitCount, "109001_head", "109001", _dt.RuneFxData.Hit, false,7,BodyBips.BodyEffectRoot));
            trigger2.Add(new SkillTrigger_Hit(5, skill2, new SkillTriggerCondition_Broadcast(skill2.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount, "", _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            skill2.SetTriggers(trigger2.ToArray());
            skill2.SkillPerf = new SkillPerfFlashChain_Once(skill2);
            if (remainCount - 1 > 0)
            {
                FlashChain(parent, _dt, ctrl, remainCount - 1);
            }
        }

        /// <summary>
        /// Builds one skill with no flight or collider trigger: optional animation and sound, then
        /// an aim trigger and a hit trigger with count 1. Both target vectors are zero, and the
        /// effect scale comes from _dt.FxScale rather than RuneFxData.FxScale.
        /// </summary>
        public static List<SubSkillBase> NormalPassiveProperty(RuneSkillData _dt, CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase skill = new SubSkillBase();
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);
            skill.SetSkillTarget(target);
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            list.Add(skill);
            List<SkillTriggerBase> trigger = new List<SkillTriggerBase>();

            if (!string.IsNullOrEmpty(_dt.RuneFxData.Animation))
            {
                trigger.Add(new SkillTrigger_PlayAnimation(0, skill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation));
            }
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                trigger.Add(new SkillTrigger_PlaySound(1, skill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1, MgrMusic.SoundType.Sound3D));
            }
            trigger.Add(new SkillTrigger_PlayFx(2, skill, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0, _dt.FxScale));
            trigger.Add(new SkillTrigger_Aim(3, skill, new SkillTriggerCondition_Broadcast(skill.Notify)));
            trigger.Add(new SkillTrigger_Hit(4, skill, new SkillTriggerCondition_Broadcast(skill.Notify), _dt.DamageType, _dt.Damage, 1, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            skill.SetTriggers(trigger.ToArray());
            skill.SkillPerf = new SkillPerfBase(skill);
            return list;


        }
    }
}
