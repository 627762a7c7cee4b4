/*
 * Sets up rune skill 10000003, a burst of five homing projectiles. InitConfig builds _dt with a
 * straight pointer of range 35, an attack-percent damage value of 1 and random enemy search, then
 * registers it. GetFirstSkillBase builds five near-identical sub-skills in a loop. Each one picks
 * a target using the stored search type, plays its effect, and follows the target. Each start is
 * delayed 0.15 more than the one before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{

    public class Skill_10000003 : SkillConfigBase_Abs
    {
        public Skill_10000003()
        {

        }

        public override void InitConfig()
        {
            //符石技能 S级 叠加叠加.崩坏拳
            _id = "10000003";

            //构建符石
            var runeData = new BuffRuneData();
            
            //注意：！！！发射物是从角色自身位置出发的，一切以角色的自身作为特效的目标坐标

            //指示类型-直线 35m
            var pointer = new PointerDt(PointerType.Fly, 35f, 80f);
            
            var fxData = new RuneFxData("", "Luffy_hand", "Luffy_hand_hit", 0f, 0, "", "0|0|0", 0,1f);
            fxData.FxSound = "1";
            fxData.HitSound = "1001";

            //符石伤害值100，攻击力百分比
            _dt = new RuneSkillData(_id, runeData, FunctionType.Damage, DamageType.AttackPercent, 1f, 4, pointer, fxData);
            _dt.SearchType = RuneSkillData.SearchEnemyType.Random;
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            var list = new List<SubSkillBase>();

            // Each pass builds one independent projectile. Changing 5 changes both the number
            // fired and the delay of the last one.
            for (int i = 0; i < 5; i++)
            {
                SubSkillBase one = new SubSkillBase();
                // The id is the skill id, then "1", then the index, so the five run from
                // "1000000310" to "1000000314".
                one.Init(ctrl, _dt.SkillId, _dt.SkillId + "1" + i);  //此技能id，释放者，该技能释放者的身份id
                SkillTarget tt = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
                one.SetSkillTarget(tt);
                list.Add(one);

                List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
                if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
                {
                    triggers.Add(new SkillTrigger_PlaySound(1, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                        _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
                }
                // Trigger 6 shares FxDelay with the effect and is added ahead of it. It passes
                // _dt.SearchType (Random) and true, so each projectile's target is chosen at cast
                // time, not taken from the zero target set above.
                triggers.Add(new SkillTrigger_ChangeSkillTarget(6, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                _dt.SearchType, true));

                triggers.Add(new SkillTrigger_PlayFx(2, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
               _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0f, _dt.FxScale,0, true));

                //飞行
                triggers.Add(new SkillTrigger_Fly(3, one, new SkillTriggerCondition_Broadcast(one.Notify),
                    FlyType.Follow, new FlyAction.FlyParam(_dt.Speed, _dt.Distance), 0f, true, false));

                //碰撞
                triggers.Add(new SkillTrigger_CheckCollider(4, one, new SkillTriggerCondition_Broadcast(one.Notify),
                      SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)MapLayerEnum.EnemyLayer, (int)MapLayerEnum.EnemyLayer3 }, SkillTargetEnum.Enemy, 0.1f, 0, false));

                // The slow-down values here are 0.4 and 0.3, against 0.2 and 0.3 in
                // Skill_10000001. The collider above checks only EnemyLayer and EnemyLayer3.
                triggers.Add(new SkillTrigger_Hit_FlySlowDown(5, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, 999,
                  _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, 0.4f, 0.3f));

                one.SetTriggers(triggers.ToArray());
                one.SkillPerf = new SkillPerfBase(one);

                // The start offset grows by 0.15 per index: 0, 0.15, 0.3, 0.45, and 0.6 for the
                // fifth.
                one.SetStartParam(i * 0.15f);

                
            }



            // All five are returned directly, and none is chained through SetNextSkill.
            return list;
        }
    }
}
