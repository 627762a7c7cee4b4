/*
 * Condition that latches true the first time ApplySkill_CommonBroadcast is sent on the notifier
 * given to the constructor. Nothing resets it, so every later check passes.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_Broadcast : SkillTriggerConditionBase
    {
        EventNotifyBase<ushort> _notify;

        bool _result;

        public SkillTriggerCondition_Broadcast(EventNotifyBase<ushort> notify)
        {
            _notify = notify;
            _notify.add(GNotify.NotifyId.ApplySkill_CommonBroadcast, SetResult);
        }

        public override void Init(string[] param)
        {
            
        }

        public override bool CheckCondition()
        {
            return _result;
        }

        public override void OnUpdate()
        {

        }

        void SetResult()
        {
            _result = true;
        }
    }
}
