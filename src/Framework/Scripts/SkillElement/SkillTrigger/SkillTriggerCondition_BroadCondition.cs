/*
 * Condition fed by ApplySkill_BroadCondition events that carry a string key, subscribed in the
 * constructor. It passes when the most recent such event matched _key.
 */
using System;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_BroadCondition : SkillTriggerConditionBase
    {
        EventNotifyBase<ushort> _notify;

        bool _result;

        string _key;

        public SkillTriggerCondition_BroadCondition(EventNotifyBase<ushort> notify,string key)
        {
            _notify = notify;
            _key = key;
            _notify.add<string>(GNotify.NotifyId.ApplySkill_BroadCondition,SetResult);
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

        /// <summary>
        /// A later non-matching key resets the result: with key "A", an "A" event sets true and a
        /// following "B" event sets false again.
        /// </summary>
        void SetResult(string key)
        {
            if(_key.Equals(key))
                _result = true;
            else
            {
                _result = false;
            }
        }
    }
}
