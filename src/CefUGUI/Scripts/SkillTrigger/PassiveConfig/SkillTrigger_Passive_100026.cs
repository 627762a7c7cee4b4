/*
 * Defines a passive that applies AddWeapon_2 with value 1.0 to the attacker, fired by the Reborn
 * condition. InitConfig builds _dt and registers it, the trigger item and this config under _id in
 * the ParseSkillTxt registries. GetFirstSkillBase hands _dt and the character to
 * SkillConfigTools.NormalPassiveProperty, so it depends on InitConfig having filled _dt.
 */
using System.Collections.Generic;

namespace SkillTrigger
{
    /// <summary>
    /// 被动技能
    /// </summary>
    public class Passive_100026 : SkillConfigBase_Abs
    {
        public Passive_100026()
        {
        }

        public override void InitConfig()
        {
            _id = "100026";

            var buffList = new BuffRuneData();
            PointerDt posDt = new PointerDt(PointerType.Appoint, 0f, 0f);
            buffList.SetFunctionBuff(new SkillEffect[]
            {
                new SkillEffect
                {
                    buffTarget = SkillEffect.BuffTargetType.Atker,
                    effectType = SkillEffectType.AddWeapon_2,
                    effectTime = -1f,
                    effectInterval = -1f,
                    buffProbability = 100.0f,
                    effectValue = 1.0f,
                    SuperpositionMax = 999,
                    FxName = string.Empty
                }
            });

            RuneFxData fxData = new RuneFxData("", "", "", 0f, 0f, "", "0|0|0", 1);

            // A function-only rune: DamageType.Fixed with 0f damage, so all of its effect comes
            // from the buff list.
            _dt = new RuneSkillData(_id, buffList, FunctionType.Function, DamageType.Fixed, 0f, 0, posDt,
                fxData);

            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            // 触发条件
            var Condition = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item =
                new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, Condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
        }
    }
}
