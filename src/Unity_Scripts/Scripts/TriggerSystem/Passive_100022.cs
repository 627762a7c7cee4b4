/*
 * Defines passive 100022, which fires on ConditionType.KillPlayer. Instead of calling
 * NormalPassiveProperty, it builds its sub-skill by hand. InitConfig registers rune data whose
 * buff is never filled, then the passive item, then the instance. GetFirstSkillBase reads _dt, so
 * InitConfig must run first. It creates one SubSkillBase, aims it using RuneFxData.SkillTarget,
 * and attaches triggers. Animation and sound run only when their names are non-empty. The effect
 * trigger always runs, while aim and hit wait for the sub-skill's Notify broadcasts.
 */
using SkillTrigger;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_100022: SkillConfigBase_Abs
    {
        public Passive_100022()
        {
        }
        public override void InitConfig()
        {
            _id = "100022";

            BuffRuneData buff = new BuffRuneData();

            PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);

            // No SetFunctionBuff call precedes this, so the rune data carries an unconfigured
            // BuffRuneData.
            RuneFxData fxData = new RuneFxData(string.Empty, string.Empty, string.Empty, 0f, 0f, string.Empty, "0|0|0", 1, 1f);
            _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.Fixed, 0, 0, pointDt, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
            // The trigger condition is KillPlayer, where the other passives here use Reborn.
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.KillPlayer, condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override System.Collections.Generic.List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            System.Collections.Generic.List<SubSkillBase> skillBase = new System.Collections.Generic.List<SubSkillBase>();
            SubSkillBase subSkillBase = new SubSkillBase();

            // The target is built from two zero vectors and the id "0"; only its kind comes from
            // the data, cast from RuneFxData.SkillTarget to SkillTargetEnum.
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget);

            subSkillBase.SetSkillTarget(target);
            // The second id appends "1" to the skill id, so "100022" becomes "1000221".
            subSkillBase.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            skillBase.Add(subSkillBase);

            var triggerBases = new System.Collections.Generic.List<SkillTriggerBase>();
            // Each trigger keeps a fixed index, so skipping the animation at 0 or the sound at 1
            // leaves gaps before 2, 3 and 4.
            if (!string.IsNullOrEmpty(_dt.RuneFxData.Animation))
            {
                triggerBases.Add(new SkillTrigger_PlayAnimation(0, subSkillBase, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Animation));
            }

            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                triggerBases.Add(new SkillTrigger_PlaySound(1, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound));
            }

            // The effect trigger is always added and uses the same FxDelay as the sound.
            triggerBases.Add(new SkillTrigger_PlayFx(2, subSkillBase, new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile, _dt.RuneFxData.Position, false, 0f, _dt.FxScale));
            // Aim and Hit are driven by subSkillBase.Notify broadcasts rather than by time; Hit
            // passes a count of 1 and the buffs from _dt.BuffList.
            triggerBases.Add(new SkillTrigger_Aim(3, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify)));
            triggerBases.Add(new SkillTrigger_Hit(4, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), _dt.DamageType, _dt.Damage, 1, _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            // Triggers are set only once the list is complete, and SkillPerf is created last from
            // the configured sub-skill.
            subSkillBase.SetTriggers(triggerBases.ToArray());
            subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);
            return skillBase;
        }
    }
}
