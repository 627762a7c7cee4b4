/*
 * Defines passive 100012, which registers an AddPGE effect of 0.1 that fires on
 * ConditionType.Reborn. Apart from the id, it differs from 100010 and 100011 only in that value.
 * GetFirstSkillBase depends on InitConfig having assigned _dt.
 */
using SkillTrigger;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_100012: SkillConfigBase_Abs
    {
        public Passive_100012()
        {
        }
        public override void InitConfig()
        {
            _id = "100012";

            BuffRuneData buff = new BuffRuneData();

            PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);

            // This string-only overload receives the effect type as its int enum value written as
            // text.
            buff.SetFunctionBuff("100", "0", ((int)SkillEffectType.AddPGE).ToString(), "-1", "-1", "0", "0.1", "0", "999");
            RuneFxData fxData = new RuneFxData(string.Empty, string.Empty, string.Empty, 0f, 0f, string.Empty, "0|0|0", 1, 1f);
            _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.Fixed, 0, 0, pointDt, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            // The same _id keys this entry, the rune data and the passive item.
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override System.Collections.Generic.List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            return SkillConfigTools.NormalPassiveProperty(_dt, ctrl);
        }
    }
}
