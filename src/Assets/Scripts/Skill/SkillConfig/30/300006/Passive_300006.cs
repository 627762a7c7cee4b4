/*
 * Registers a passive under id 300006 that fires on the BeKillByPlayer condition, with a plain
 * SkillTriggerConditionBase in place of a NoParam condition. GetFirstSkillBase builds one
 * SubSkillBase with no use limits. That sub-skill plays a sound and an effect with zero delay,
 * then checks enemy colliders and applies AttackPercent damage through triggers that wait on its
 * Notify broadcast.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class Passive_300006 : SkillConfigBase_Abs
    {
        public Passive_300006()
        { }
        public override void InitConfig()
        {
            _id = "300006";
            BuffRuneData buff = new BuffRuneData();
            // A TargetArea pointer with values 400 and 0.5, unlike the SelfArea and Appoint
            // pointers of the other skills.
            PointerDt pointer = new PointerDt(PointerType.TargetArea, 400, 0.5f);
            RuneFxData fx = new RuneFxData("", "109056", "", 0, 0, "", "0|2|0");
            _dt = new RuneSkillData(_id, buff, FunctionType.Damage, DamageType.AttackPercent, 1, 999, pointer, fx);
            // HitCount is set to 999 after construction, on top of the 999 already passed to the
            // constructor.
            _dt.RuneFxData.HitCount = 999;

            BaseMgrSingleton<ParseSkillTxt>.Instance.RuneSkillDic.Add(_id, _dt);

            // Here the config is added before the passive item, the reverse of the order in the
            // other skills. All three entries still share _id.
            BaseMgrSingleton<ParseSkillTxt>.Instance.AddConfig(_id, this);

            BaseMgrSingleton<ParseSkillTxt>.Instance.PassiveSkillConfig.Dic.Add(_id, new PassiveSkillConfig.PassiveConfigItem(ConditionType.BeKillByPlayer, new SkillTriggerConditionBase(), _id, true));
        }
        public override List<SubSkillBase> GetFirstSkillBase(CharacterBaseCtrl ctrl)
        {
            List<SubSkillBase> result = new List<SubSkillBase>();

            SubSkillBase subSkillBase = new SubSkillBase();
            // The key uses an underscore separator: "300006_1".
            subSkillBase.Init(ctrl, _dt.SkillId, $"{_dt.SkillId}_1");
            // UseLimits.None is set only in this skill's sub-skill.
            subSkillBase.SetUseLimits(SubSkillBase.UseLimits.None);
            subSkillBase.SetSkillTarget(new SkillTarget(Vector3.zero, Vector3.zero, "0", (SkillTargetEnum)_dt.RuneFxData.SkillTarget, false));

            // index++ numbers the triggers 1 to 4 in array order: sound, effect, collider and hit.
            int index = 1;

            subSkillBase.SetTriggers(new SkillTriggerBase[] {
                new SkillTrigger_PlaySound(index++, subSkillBase, new SkillTriggerCondition_Time(0), _dt.RuneFxData.FxSound),
                new SkillTrigger_PlayFx(index++, subSkillBase, new SkillTriggerCondition_Time(0), _dt.RuneFxData.Projectile, "0|0|0",false,0.5f,_dt.FxScale,0f,false),
                 new SkillTrigger_CheckCollider(index++, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify),
                SkillCollider.OnTriggerType.EnterAndStay, new int[] { 12, 19, 20 }, SkillTargetEnum.Enemy, 999f),
                 new SkillTrigger_Hit(index++, subSkillBase, new SkillTriggerCondition_Broadcast(subSkillBase.Notify), DamageType.AttackPercent, 1f, hitCount:999, hitKey: _dt.RuneFxData.Hit,buffs:new SkillEffect[0] { }, hitSound: "")
            });
            subSkillBase.SkillPerf = new SkillPerfBase(subSkillBase);
            result.Add(subSkillBase);
            return result;
        }
    }
}
