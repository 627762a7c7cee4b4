/*
 * Passes fire-power change notifications to a ShakeSelf component found under the sub-skill's
 * effect, switching its shake on or off. Ending switches the shake off and unsubscribes.
 */
using SkillTrigger;
using UnityEngine;

public class SkillTrigger_ShakeWhenFire : SkillTriggerBase
{
    private ShakeSelf _shakeSelf;
    
    public SkillTrigger_ShakeWhenFire(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition) : base(index, subSkillBase, condition)
    {
        // The subscription is made in the constructor. Notifications that arrive before Start find
        // _shakeSelf null and are ignored.
        _subSkill.Notify.add<bool>((ushort)NotifyIdDefine.FirePowerChange, Shake);
    }

    public override void Start()
    {
        base.Start();
        // Start needs _subSkill.Fx to be set already. The lookup also searches inactive-parent
        // children only as GetComponentInChildren allows.
        _shakeSelf = _subSkill.Fx.GetComponentInChildren<ShakeSelf>();
    }

    private void Shake(bool active)
    {
        if(_shakeSelf != null)
            _shakeSelf.ActiveShake(active);
    }

    public override void End()
    {
        base.End();
        if (_shakeSelf != null)
        {
            _shakeSelf.ActiveShake(false);
        }
        _subSkill.Notify.release<bool>((ushort)NotifyIdDefine.FirePowerChange, Shake);
    }
}
