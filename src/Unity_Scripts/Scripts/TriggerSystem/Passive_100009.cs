/*
 * Defines passive 100009, which registers one attacker-targeted AddAroundSpeed effect of 0.15 that
 * fires on ConditionType.Reborn. InitConfig builds and registers _dt, then the passive item, then
 * the instance, all under one id. GetFirstSkillBase expands _dt for a character through
 * SkillConfigTools.NormalPassiveProperty, so it depends on InitConfig having run.
 */
using SkillTrigger;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_100009: SkillConfigBase_Abs
    {
        public Passive_100009()
        {
        }
        public override void InitConfig()
        {
            _id = "100009";

            BuffRuneData buff = new BuffRuneData();

            PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
            // The effect is given as a SkillEffect object, not as strings, so the effect type is
            // passed directly as the enum.
            buff.SetFunctionBuff(new[] { new SkillEffect { buffTarget = SkillEffect.BuffTargetType.Atker, effectType = SkillEffectType.AddAroundSpeed, effectTime = -1f, effectInterval = -1f, damageType = DamageType.Fixed, effectValue = 0.15f, buffProbability = 100f, SuperpositionMax = 999, FxName = string.Empty } });
            RuneFxData fxData = new RuneFxData(string.Empty, string.Empty, string.Empty, 0f, 0f, string.Empty, "0|0|0", 1, 1f);
            _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.Fixed, 0, 0, pointDt, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            // This is the last step, after the data and the trigger item are in place.
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override System.Collections.Generic.List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
        }
    }
}
