/*
 * Shows or hides a full-power child effect on the sub-skill's effect when fire power changes. The
 * child is hidden at Start and again at End, after unsubscribing.
 */
using System;
using SkillTrigger;
using UnityEngine;

public class SkillTrigger_ShowFullPower : SkillTrigger.SkillTriggerBase
{
    private GameObject _fullPowerFx;
    public SkillTrigger_ShowFullPower(int index, SubSkillBase skillBase, SkillTriggerConditionBase condition) : base(index, skillBase, condition)
    {
        _subSkill.Notify.add<bool>((ushort)NotifyIdDefine.FirePowerChange, ActiveTrail);
    }

    public override void Start()
    {
        base.Start();
        // The child is found by a fixed path, the first child of the first child. Unity's GetChild
        // throws if either level has no child.
        _fullPowerFx = _subSkill.Fx.transform.GetChild(0).GetChild(0).gameObject;
        ActiveTrail(false);
    }

    private void ActiveTrail(bool active)
    {
        if (_fullPowerFx != null)
            if (_fullPowerFx.name.Equals("Effect_FullFirePower"))
                _fullPowerFx.SetActive(active);
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.release<bool>((ushort)NotifyIdDefine.FirePowerChange, ActiveTrail);
        ActiveTrail(false);
    }
}
