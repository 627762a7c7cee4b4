/*
 * Sets up rune skill 10000002, an area skill with no flight stage. InitConfig attaches two effects
 * to the rune data, builds _dt with random enemy search, and registers both the data and this
 * config under the id. GetFirstSkillBase returns one sub-skill. It plays its effect at the target
 * position, and its collider and hit triggers, which wait on its broadcasts, apply attack-percent
 * damage and _dt.BuffList to enemies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{

    public class Skill_10000002 : SkillConfigBase_Abs
    {
        public Skill_10000002()
        {

        }

        public override void InitConfig()
        {
            //符石技能 S级 螺旋丸
            _id = "10000002";

            //构建符石
            var runeData = new BuffRuneData();

            // Both effects hit the one attacked, use probability 100 and stack at most once. The
            // Haul (value 4) lasts 0.3 at an interval of 0.01, which splits it into 30 steps. The
            // SpeedDown (value -0.2) lasts the same 0.3 at an interval of 0.1, which is 3 steps.
            runeData.SetDamageBuff(new SkillEffect[]
           {
                new SkillEffect()
                {
                    buffTarget =SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.Haul,
                    effectTime =0.3f,
                    effectInterval = 0.01f,
                    effectValue = 4,
                    buffProbability = 100,
                    SuperpositionMax = 1,
                    FxName = string.Empty,
                },


                new SkillEffect()
                {
                    buffTarget =SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.SpeedDown,
                    effectTime =0.3f,
                    effectInterval = 0.1f,
                    effectValue = -0.2f,
                    buffProbability = 100,
                    SuperpositionMax = 1,
                    FxName = string.Empty,
                },
           }
            );

            //指示类型-目标区域
            var pointer = new PointerDt(PointerType.TargetArea, 25f, 999);

            var fxData = new RuneFxData("", "Rasengan_001", "109014", 0f, 0, "", "0|2|0", 0, 1.5f);
            fxData.FxSound = "1";
            fxData.HitSound = "1001";
            // The 0.2 is the attack-percent damage value. runeData, which carries the two effects
            // above, is handed to _dt here.
            _dt = new RuneSkillData(_id, runeData, FunctionType.Damage, DamageType.AttackPercent, 0.2f, 4, pointer, fxData);
            // Random search is stored on _dt, but GetFirstSkillBase in this class never reads it.
            // Skill_10000003 passes the same field to its target-change trigger.
            _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            var list = new List<SubSkillBase>();

            SubSkillBase one = new SubSkillBase();
            // Only one sub-skill is built, with the id "100000021".
            one.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");  //此技能id，释放者，该技能释放者的身份id
            SkillTarget tt = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            one.SetSkillTarget(tt);
            list.Add(one);

            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                triggers.Add(new SkillTrigger_PlaySound(1, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                    _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
            }

            // The effect is placed at the target position and passes 3 where the projectile skills
            // pass 0. No fly trigger follows, so trigger id 3 is not used in this skill.
            triggers.Add(new SkillTrigger_PlayFxAtTargetPos(2, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
               _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 3f, _dt.FxScale,0, true));

            //碰撞
            triggers.Add(new SkillTrigger_CheckCollider(4, one, new SkillTriggerCondition_Broadcast(one.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)MapLayerEnum.EnemyLayer, (int)MapLayerEnum.EnemyLayer2, (int)MapLayerEnum.EnemyLayer3 }, SkillTargetEnum.Enemy, 0.2f, 0, false));

            // Like trigger 4 above, this hit waits on one.Notify. It applies _dt.Damage with a
            // count of 999 and the rune's buffs.
            triggers.Add(new SkillTrigger_Hit(5, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, 999,
                _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            
            one.SetTriggers(triggers.ToArray());
            one.SkillPerf = new SkillPerfBase(one); //没有小孩子不执行下一个了

            return list;
        }
    }
}
