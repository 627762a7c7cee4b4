/*
 * Defines a passive that gives the attacker AddAttack with value 1.0, at most one stack, when the
 * RemainHp condition passes. Its condition is a SkillTriggerCondition_EqualFixedHp built with 1,
 * in place of the NoParam condition most files here use. InitConfig registers _dt, the trigger
 * item and this config under _id in ParseSkillTxt, and GetFirstSkillBase then passes _dt to
 * SkillConfigTools.NormalPassiveProperty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    /// <summary>
    /// 被动技能
    /// </summary>
    public class Passive_100032 : SkillConfigBase_Abs
    {
        public Passive_100032()
        {
        }

        public override void InitConfig()
        {
            _id = "100032";
            var buffList = new BuffRuneData();
            PointerDt posDt = new PointerDt(PointerType.Appoint, 0f, 0f);
            buffList.SetFunctionBuff(new SkillEffect[]
            {
                new SkillEffect
                {
                    buffTarget = SkillEffect.BuffTargetType.Atker,
                    effectType = SkillEffectType.AddAttack,
                    effectTime = -1f,
                    effectInterval = -1f,
                    effectValue = 1.0f,
                    buffProbability = 100.0f,
                    SuperpositionMax = 1,
                    FxName = string.Empty
                }
            });

            // This rune names the effect "109024" in its second argument, where the other function
            // passives here pass an empty string.
            RuneFxData fxData = new RuneFxData("", "109024", "", 0f, 0f, "", "0|0|0", 1);

            _dt = new RuneSkillData(_id, buffList, FunctionType.Function, DamageType.Fixed, 0f, 0, posDt,
                fxData);

            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            // 1% 血量时 触发 增加 1.0 攻击力
            var Condition = new SkillTriggerCondition_EqualFixedHp(1);
            PassiveSkillConfig.PassiveConfigItem item =
                new PassiveSkillConfig.PassiveConfigItem(ConditionType.RemainHp, Condition, _id, true);
            // The item is filed under _id, so the RemainHp check reaches this rune data through
            // that key.
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
        }
    }
}
