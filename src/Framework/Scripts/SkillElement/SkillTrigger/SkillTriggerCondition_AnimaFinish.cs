/*
 * Condition that latches true once the owner's controller broadcasts OnAnimEnd with a name equal
 * to the one given at construction. The listener is registered in the constructor and the flag is
 * never cleared, so after that event every check passes. Other names are ignored.
 */
using System;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_AnimaFinish : SkillTriggerConditionBase
    {
        CharacterBaseCtrl _ctrl;

        string _animaEventName;

        bool _animFinish;

        public SkillTriggerCondition_AnimaFinish(CharacterBaseCtrl ctrl, string animaEventName)
        {
            _ctrl = ctrl;
            _animaEventName = animaEventName;
            _animFinish = false;
            _ctrl.Notify.add<string>(GNotify.NotifyId.OnAnimEnd, CheckAnimName);
        }


        public override bool CheckCondition()
        {
            return _animFinish;
        }

        void CheckAnimName(string animaEventName)
        {
            if (_animaEventName.Equals(animaEventName))
            {
                _animFinish = true;
            }
        }
    }
}
