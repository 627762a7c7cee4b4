/*
 * Passive config "100003", which has no buffs. It registers data whose effect info is built with
 * "Shadow", a Reborn passive entry and itself in ParseSkillTxt. It builds its one segment by hand
 * instead of through SkillConfigTools. That segment is a single sub-skill whose only trigger plays
 * the RuneFxData.Projectile effect at time 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    //怪物脚下的阴影，出生时挂到身上
    public class Passive_100003: SkillConfigBase_Abs
    {
        public Passive_100003()
        {
        }
        public override void InitConfig()
        {
            _id = "100003";

            // No setter is called on it, so both buff arrays stay null.
            BuffRuneData buff = new BuffRuneData();

            PointerDt pointDt = new PointerDt(PointerType.Appoint, 0, 0);
            RuneFxData fxData = new RuneFxData(string.Empty, "Shadow", string.Empty, 0f, 0f, string.Empty, "0|0|0", 1, 1);
            _dt = new RuneSkillData(_id, buff, FunctionType.Function, DamageType.Fixed, 0, 0, pointDt, fxData);
            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            SkillTriggerCondition_NoParam condition = new SkillTriggerCondition_NoParam(100);
            PassiveSkillConfig.PassiveConfigItem item = new PassiveSkillConfig.PassiveConfigItem(ConditionType.Reborn, condition, _id, true);
            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, item);

            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);
        }

        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> list = new List<SubSkillBase>();
            SubSkillBase skill = new SubSkillBase();
            // The target is at the origin with id "0"; its kind comes from the SkillTarget number
            // in the effect data.
            skill.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget));
            // The sub-skill id is the skill id plus "1", here "1000031".
            skill.Init(ctrl, _dt.SkillId, _dt.SkillId + "1");
            skill.SetTriggers(new SkillTriggerBase[]
            {
                new SkillTrigger_PlayFx(1, skill, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, "0|0|0", true, 0, _dt.FxScale, 0),
            });
            skill.SkillPerf = new SkillPerfBase(skill);
            list.Add(skill);
            return list;
        }
    }
}
