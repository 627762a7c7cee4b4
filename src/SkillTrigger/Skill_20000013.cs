/*
 * Sets up skill 20000013 as a passive bound to the Reborn condition. Besides the rune data,
 * InitConfig registers a passive config item under the same id with a no-parameter condition. When
 * cast, the single sub-skill runs a connect-effect trigger and a broadcast-driven hit trigger, and
 * both use the same count of 5.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Skill_20000013 : SkillConfigBase_Abs
    {
        public Skill_20000013()
        {

        }

        public override void InitConfig()
        {
            // 复活
            _id = "20000013";

            //构建符石
            var runeData = new BuffRuneData();

            //指示类型-指定目标
            var pointer = new PointerDt(PointerType.Appoint, 0f, 0);

            var fxData = new RuneFxData("", "", "", 0f, 0, "", "0|0|0", 0, 1f);
            // This 5 is the count that GetFirstSkillBase passes to both the connect-effect trigger
            // and the hit trigger.
            fxData.HitCount = 5;

            //符石伤害值1，攻击力百分比
            _dt = new RuneSkillData(_id, runeData, FunctionType.Damage, DamageType.AttackPercent, 1, 0, pointer, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            //前置条件 "PassiveTriggerType":"Reborn", "PassiveTriggerConfig":{"type":"NoParam"},
            SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
            // The item ties ConditionType.Reborn and the condition to this id. It goes into
            // PassiveSkillConfig.Dic under the same key as the rune data.
            PassiveSkillConfig.PassiveConfigItem config = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, config);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            var list = new List<SubSkillBase>();
            //基础
            SubSkillBase one = new SubSkillBase();

            // Here the target is set before Init is called, the reverse of the order in the
            // projectile configs.
            SkillTarget tt = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            one.SetSkillTarget(tt);

            one.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");  //此技能id，释放者，该技能释放者的身份id
            list.Add(one);

            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                // This sound is 2D and starts at time 0, where the projectile skills use 3D sound
                // after FxDelay.
                triggers.Add(new SkillTrigger_PlaySound(1, one, new SkillTriggerCondition_Time(0f), _dt.RuneFxData.FxSound, 1f, MgrMusic.SoundType.Sound2D));
            }

            // Trigger 3 starts at time 0 and gets 0.15 and the HitCount of 5. The hit trigger
            // after it starts only on a broadcast from one.Notify.
            triggers.Add(new SkillTrigger_FxConnectTarget(3, one, new SkillTriggerCondition_Time(0), 0.15f, _dt.RuneFxData.HitCount,
                "109001_head", "109001", "109015", false,7, BodyBips.BodyEffectRoot));

            //伤害
            triggers.Add(new SkillTrigger_Hit(5, one, new SkillTriggerCondition_Broadcast(one.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount,
                "", _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            // Trigger ids 1, 3 and 5 are used, and 2 and 4 are skipped.
            one.SetTriggers(triggers.ToArray());
            one.SkillPerf = new SkillPerfBase(one);//没有小孩子不执行下一个了

            return list;
        }
    }
}
