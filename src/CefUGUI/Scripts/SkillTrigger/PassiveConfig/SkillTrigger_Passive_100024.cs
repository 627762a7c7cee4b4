/*
 * Defines a passive that freezes the struck target and deals damage based on attack, fired by the
 * KillPlayerByWpon condition. InitConfig builds the rune data into _dt and registers it under _id
 * in three ParseSkillTxt registries. GetFirstSkillBase later reads _dt to build one runnable
 * sub-skill, so InitConfig must have run first. At runtime the sub-skill plays its effect after
 * FxDelay, and its collider check and its hit both wait on the sub-skill's Notify broadcast.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    /// <summary>
    /// 被动技能
    /// </summary>
    public class Passive_100024 : SkillConfigBase_Abs
    {
        public Passive_100024()
        {
        }

        public override void InitConfig()
        {
            _id = "100024";

            var buffList = new BuffRuneData();
            PointerDt posDt = new PointerDt(PointerType.Appoint, 0f, 0f);
            buffList.SetDamageBuff(new SkillEffect[]
            {
                new SkillEffect
                {
                    buffTarget = SkillEffect.BuffTargetType.Beattacker,
                    effectType = SkillEffectType.Freeze,
                    effectTime = 1f,
                    effectInterval = -1,
                    buffProbability = 100.0f,
                    SuperpositionMax = 1,
                    FxName = string.Empty
                }
            });

            RuneFxData fxData = new RuneFxData("", "109025_7", "", 0f, 0f, "", "0|0|0", 0);
            // HitCount is raised to 999 after construction, and the hit trigger in
            // GetFirstSkillBase later reads it back as its hit-count argument.
            fxData.HitCount = 999;

            // Damage is DamageType.AttackPercent with value 0.5f; the hit trigger below reads
            // these back as _dt.DamageType and _dt.Damage.
            _dt = new RuneSkillData(_id, buffList, FunctionType.Damage, DamageType.AttackPercent, 0.5f, 0, posDt,
                fxData);

            // All three registrations use _id as the key, so one id links the rune data, the
            // passive trigger item and this config object.
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            // 触发条件
            var Condition = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item =
                new PassiveSkillConfig.PassiveConfigItem(ConditionType.KillPlayerByWpon,
                    Condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> result = new List<SubSkillBase>();

            SubSkillBase firstSubSkill = new SubSkillBase();
            SkillTarget target = new SkillTarget(Vector3.zero, Vector3.zero, "0",
                (SkillTargetEnum) _dt.RuneFxData.SkillTarget, false);
            firstSubSkill.SetSkillTarget(target);
            // The second id is the skill id with "1" appended, so "100024" becomes "1000241".
            firstSubSkill.Init(ctrl, _dt.SkillId, string.Concat(_dt.SkillId, "1"));

            result.Add(firstSubSkill);
            List<SkillTriggerBase> list = new List<SkillTriggerBase>();

            // The sound trigger is added only when FxSound is non-empty, so the list ends up with
            // three or four triggers.
            if (!string.IsNullOrEmpty(_dt.RuneFxData.FxSound))
            {
                list.Add(new SkillTrigger_PlaySound(1, firstSubSkill,
                    new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.FxSound, 1f,
                    MgrMusic.SoundType.Sound3D));
            }

            list.Add(new SkillTrigger_PlayFx(2, firstSubSkill,
                new SkillTriggerCondition_Time(_dt.RuneFxData.FxDelay), _dt.RuneFxData.Projectile,
                _dt.RuneFxData.Position, false, 1.0f, _dt.FxScale, 0f, true));

            // 执行碰撞
            list.Add(new SkillTrigger_CheckCollider(4, firstSubSkill, new SkillTriggerCondition_Broadcast(
                firstSubSkill.Notify)
                , SkillCollider.OnTriggerType.Enter, new int[] {12, 19, 20},
                SkillTargetEnum.Enemy, 999, 0f, true));


            // 执行伤害
            list.Add(new SkillTrigger_Hit(5, firstSubSkill, new SkillTriggerCondition_Broadcast(
                    firstSubSkill.Notify), _dt.DamageType, _dt.Damage, _dt.RuneFxData.HitCount,
                _dt.RuneFxData.Hit, _dt.BuffList.ToArray(), _dt.RuneFxData.HitSound, BodyBips.BodyEffectRoot));

            // ToArray hands the sub-skill a copy, so later changes to list do not reach it.
            firstSubSkill.SetTriggers(list.ToArray());
            firstSubSkill.SkillPerf = new SkillPerfBase(firstSubSkill);

            return result;
        }
    }
}
