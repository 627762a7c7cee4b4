/*
 * Sets up rune skill 20000014, a stationary area effect. InitConfig builds _dt with a target-area
 * pointer of range 4 and a hit count of 999, then registers it. GetFirstSkillBase returns one
 * sub-skill that plays its effect once FxDelay passes. Its collider and hit triggers, waiting on
 * broadcasts from the sub-skill, then deal attack-percent damage and apply _dt.BuffList.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Skill_20000014 : SkillConfigBase_Abs
    {
        public Skill_20000014()
        {

        }

        public override void InitConfig()
        {
            // 毒激光
            _id = "20000014";

            //构建符石
            var runeData = new BuffRuneData();

            //注意：！！！发射物是从角色自身位置出发的，一切以角色的自身作为特效的目标坐标

            //指示类型-目标区域
            var pointer = new PointerDt(PointerType.TargetArea, 4, 0);

            var fxData = new RuneFxData("", "109008", "", 0f, 0, "", "0|0|0", 0, 1.3f);
            // The hit trigger reads this value through RuneFxData.HitCount instead of a literal
            // 999.
            fxData.HitCount = 999;

            //符石伤害值1，攻击力百分比
            _dt = new RuneSkillData(_id, runeData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointer, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            var list = new List<SubSkillBase>();
            //基础
            SubSkillBase one = new SubSkillBase();

            SkillTarget tt = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            one.SetSkillTarget(tt);

            // The single instance id is "200000141".
            one.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");  //此技能id，释放者，该技能释放者的身份id
            list.Add(one);

            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                triggers.Add(new SkillTrigger_PlaySound(1, one, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound3D));
            }

            // The effect passes 1.5 where the flying projectiles pass 0. No fly trigger follows,
            // so trigger id 3 is not used.
            triggers.Add(new SkillTrigger_PlayFx(2, one,new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay),
               _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 1.5f, _dt.FxScale, 0, true));

            //碰撞
            triggers.Add(new SkillTrigger_CheckCollider(4, one, new SkillTriggerCondition_Broadcast(one.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { (int)MapLayerEnum.EnemyLayer,(int)MapLayerEnum.EnemyLayer3, (int)MapLayerEnum.DisAllPlayerOutlineLayers }, SkillTargetEnum.Enemy, 0.5f, 0, false));


            //伤害
            triggers.Add(new SkillTrigger_Hit(5, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount,
                _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            // The collider above checks EnemyLayer, EnemyLayer3 and DisAllPlayerOutlineLayers with
            // a 0.5 value. The hit that follows uses the 999 count from the effect data.
            one.SetTriggers(triggers.ToArray());
            // SetNextSkill is never called on this perf, so nothing runs after this stage.
            one.SkillPerf = new SkillPerfBase(one);

            return list;
        }
    }
}
