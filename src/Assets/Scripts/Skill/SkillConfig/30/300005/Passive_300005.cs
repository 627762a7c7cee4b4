/*
 * Registers a passive under id 300005 that fires on the Reborn condition and sets off a
 * self-centred blast. InitConfig stores an AttackPercent damage entry with empty effect names and
 * registers it alongside a passive item and this config. GetFirstSkillBase builds a single
 * SubSkillBase whose only trigger is a SkillTrigger_BombSelf, sized from the owner's model radius.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_300005 : SkillConfigBase_Abs
    {
        public Passive_300005()
        { }
        public override void InitConfig()
        {
            _id = "300005";
            BuffRuneData buff = new BuffRuneData();
            RuneFxData fxData = new RuneFxData("", "", "", 0, 0, "", "0|0|0");
            // propertyRuneData is created here but never used afterwards.
            PropertyRuneData propertyRuneData = new PropertyRuneData();

            // The damage factor is 100.0f * 0.01f = 1.0, the same value the 2000xx skills pass
            // directly.
            _dt = new RuneSkillData(_id, buff, FunctionType.Damage, DamageType.AttackPercent, 100.0f * 0.01f, 0, new PointerDt(PointerType.SelfArea, 0, 0), fxData);

            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);
            SkillTriggerCondition_NoParam skillTriggerCondition_NoParam = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, skillTriggerCondition_NoParam, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> result = new List<SubSkillBase>();
            SubSkillBase subSkillBase = new SubSkillBase();
            SkillTarget skillTarget = new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false);
            subSkillBase.SetSkillTarget(skillTarget);
            // The sub-skill key is the id with "0" appended: "3000050".
            subSkillBase.Init(ctrl, _dt.SkillId, $"{_dt.SkillId}0");
            result.Add(subSkillBase);
            List<SkillTriggerBase> triggers = new List<SkillTriggerBase>();
            // The blast radius is the owner's model radius plus one: a ModelRadius of 0.5 gives a
            // range of 1.5.
            float range = ctrl.ppData.ModelRadius + 1f;
            // SkillTriggerCondition_Time(0) sets the bomb trigger with a zero delay, and it is the
            // only trigger, so it has id 1.
            triggers.Add(new SkillTrigger_BombSelf(1, subSkillBase, new SkillTriggerCondition_Time(0), range, 0.1f, true));
            subSkillBase.SetTriggers(triggers.ToArray());

            subSkillBase.SkillPerf = new SkillPerfSpecial_NextSkill(subSkillBase, "");
            return result;
        }
    }
}
