/*
 * Registers a passive under id 300004 that fires on the Reborn condition and applies a SpeedFaster
 * function buff to its owner. InitConfig fills _dt with an Appoint pointer, empty effect names and
 * that buff. GetFirstSkillBase passes _dt and the owner to SkillConfigTools.NormalPassiveProperty,
 * which builds the sub-skills.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_300004 : SkillConfigBase_Abs
    {
        public Passive_300004()
        { }
        public override void InitConfig()
        {
            _id = "300004";
            BuffRuneData buff = new BuffRuneData();
            PointerDt pointer = new PointerDt(PointerType.Appoint, 0, 0);
            // The buff targets the attacker, meaning the skill's owner. It applies at probability
            // 100 with an effectValue of 2.0, ticks every 0.1 and stacks at most once.
            buff.SetFunctionBuff(new SkillEffect()
            {
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectType = SkillEffectType.SpeedFaster,
                effectTime = -1,
                effectInterval = 0.1f,
                effectValue = 2.0f,
                buffProbability = 100,
                SuperpositionMax = 1,
                FxName = string.Empty
            });
            RuneFxData fxData = new RuneFxData("", "", "", 0, 0, "", "0|0|0", 1, 1);
            // FunctionType.Function with a Fixed damage of 0 means this skill deals no damage of
            // its own and works only through the buff above.
            _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.Fixed, 0, 0, pointer, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            SkillTriggerCondition_NoParam skillTriggerCondition_NoParam = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, skillTriggerCondition_NoParam, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);
            // _id keys the rune data, the passive item and this config alike.
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            // Sub-skill construction is left to the shared NormalPassiveProperty helper.
            return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
        }
    }
}
