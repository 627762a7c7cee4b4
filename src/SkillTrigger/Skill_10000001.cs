/*
 * Sets up rune skill 10000001. InitConfig builds the pointer, effect and damage data into _dt,
 * then registers the data and this config under the id in the ParseSkillTxt singleton.
 * GetFirstSkillBase turns _dt into a two-stage cast for one caster. The first stage is a bouncing
 * projectile, which is returned in the list. The second is a return-flight projectile, which
 * AddChild chains to the first as its next skill instead of adding it to the list. Both stages
 * read _dt, so InitConfig must run first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Skill_10000001 : SkillConfigBase_Abs
    {
        public Skill_10000001()
        {

        }

        public override void InitConfig()
        {
            //符石技能火焰骑士
            _id = "10000001";

            //构建符石
            var runeData = new BuffRuneData();

            //注意：！！！发射物是从角色自身位置出发的，一切以角色的自身作为特效的目标坐标

            //指示类型-直线无限 
            var pointer = new PointerDt(PointerType.Fly, 25f, 999);

            //构建发射物-直线反弹发射物
            // 类型- 直线飞行  位置-0|3|0
            var fxData = new RuneFxData("", "Captain_Shield", "109019", 0f, 0, "", "0|3|0", 0, 1f);
            // FxSound is set here so that the non-empty check in GetFirstSkillBase and in AddChild
            // adds a sound trigger to both stages.
            fxData.FxSound = "1";
            fxData.HitSound = "1001";

            //符石伤害值0.2，攻击力百分比
            _dt = new RuneSkillData(_id, runeData, FunctionType.Damage, DamageType.AttackPercent, 0.2f, 4, pointer, fxData);
            // The data is added under the same _id string that AddConfig uses for this object on
            // the next call.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            var list = new List<SubSkillBase>();

            //火焰飞玩
            SubSkillBase one = new SubSkillBase();
            // The instance id is the skill id plus "1", which gives "100000011". AddChild uses "2"
            // for the chained stage.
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

            // The sound and the effect both wait on FxDelay, so they start together. The fly,
            // collider and hit triggers below wait for broadcasts from one.Notify instead of a
            // timer.
            triggers.Add(new SkillTrigger_PlayFx(2, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
               _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0f, _dt.FxScale, 0f, true));

            //飞行
            triggers.Add(new SkillTrigger_Fly(3, one, new SkillTriggerCondition_Broadcast(one.Notify), FlyType.Reflect,
                new FlyAction.FlyParam_Reflect(_dt.Speed, _dt.Distance, 999, _dt.CD-0.5f), 0f, true, false));

            //碰撞
            triggers.Add(new SkillTrigger_CheckCollider(4, one, new SkillTriggerCondition_Broadcast(one.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)MapLayerEnum.EnemyLayer, (int)MapLayerEnum.EnemyLayer2, (int)MapLayerEnum.EnemyLayer3 }, SkillTargetEnum.Enemy, 0.1f, 0, false));

            // Unlike AddChild's plain hit trigger, this one ends with two slow-down values, 0.2
            // and 0.3. It also takes a hit count of 999 and the rune's BuffList.
            triggers.Add(new SkillTrigger_Hit_FlySlowDown(5, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, 999,
                _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, 0.2f, 0.3f));
            
            // ToArray copies the list, so every trigger must be added before this call; anything
            // added to the list afterwards would not reach the sub-skill.
            one.SetTriggers(triggers.ToArray());
            // SkillPerf must be assigned before AddChild runs, because AddChild calls
            // parent.SkillPerf.SetNextSkill on this object.
            one.SkillPerf = new SkillPerfFly_SameFx(one);

            // The child is never added to list. It is reachable only through the parent's
            // SkillPerf, so the returned list holds a single entry.
            AddChild(ctrl, one);
            return list;
        }

        /// <summary>
        /// Builds the second stage with the same target, sound and effect setup as the first. It
        /// differs in two ways: it returns in flight at twice _dt.Speed over _dt.Distance, and its
        /// hit trigger has no slow-down values.
        /// </summary>
        private void AddChild(CharacterBaseCtrl ctrl, SubSkillBase parent)
        {
            SubSkillBase one = new SubSkillBase();
            one.Init(ctrl, _dt.SkillId, _dt.SkillId + "2");  //此技能id，释放者，该技能释放者的身份id
            SkillTarget tt = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            one.SetSkillTarget(tt);
            
            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                triggers.Add(new SkillTrigger_PlaySound(1, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
                    _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
            }

            triggers.Add(new SkillTrigger_PlayFx(2, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
               _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0f, _dt.FxScale, 0f, true));

            //飞行
            triggers.Add(new SkillTrigger_DartBackFly(3, one, new SkillTriggerCondition_Broadcast(one.Notify),
                 new FlyAction.FlyParam(_dt.Speed*2, _dt.Distance)));

            //碰撞
            triggers.Add(new SkillTrigger_CheckCollider(4, one, new SkillTriggerCondition_Broadcast(one.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)MapLayerEnum.EnemyLayer, (int)MapLayerEnum.EnemyLayer2, (int)MapLayerEnum.EnemyLayer3 }, SkillTargetEnum.Enemy, 0.5f, 0, false));

            triggers.Add(new SkillTrigger_Hit(5, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, 999,
                _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));
            
            one.SetTriggers(triggers.ToArray());
            one.SkillPerf = new SkillPerfBase(one);

            // This call is the only link from the first stage to this one.
            parent.SkillPerf.SetNextSkill(one);
        }
    }
}
