/*
 * Records in the sub-skill's shared HitHistory, keyed by the target's OwnerID, the time at which
 * the current skill target may next be hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTrigger_IgnoreTarget : SkillTrigger.SkillTriggerBase
{
    private float _checkInterval;
    public SkillTrigger_IgnoreTarget(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition,float checkInterval)
        : base(index, subSkillBase, condition)
    {
        _checkInterval = checkInterval;
    }

    public override void Start()
    {
        base.Start();
        Dictionary<string, float> _hitHistory = _subSkill.HitHistory;
        CharacterBaseCtrl target = RoomDataManager.instance.GetPlayerCtrl(_subSkill.SkillTarget.TargetId);
        if (target == null)
        {
            // When no target controller is found, broadcasts 106 with false and leaves the history
            // untouched.
            SubSkill.Notify.broadcast<bool>(106, false);
            return;
        }

        // An expired entry is pushed out again, and an unexpired one is left alone. With an
        // interval of 2, a first sighting at 10 s stores 12; at 11 nothing changes, and at 13 it
        // becomes 15.
        if (_hitHistory.ContainsKey(target.OwnerID) && Time.time > _hitHistory[target.OwnerID])
        {
            _hitHistory[target.OwnerID] = Time.time + _checkInterval;
            return;
        }
        else if (!_hitHistory.ContainsKey(target.OwnerID))
        {
            _hitHistory.Add(target.OwnerID, Time.time + _checkInterval);
        }
    }
}
