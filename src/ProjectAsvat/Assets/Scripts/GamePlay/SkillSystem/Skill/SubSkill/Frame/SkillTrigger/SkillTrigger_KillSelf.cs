/*
 * Calls OnDeath with an empty string on the sub-skill's own controller as soon as it starts, then
 * ends immediately.
 */
using UnityEngine;

public class SkillTrigger_KillSelf : SkillTrigger.SkillTriggerBase
{
    public SkillTrigger_KillSelf(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition)
        : base(index, subSkillBase, condition)
    {
    }

    public override void Start()
    {
        base.Start();
        _subSkill.Ctrl.OnDeath("");
        End();
    }
    public override void End()
    {
        base.End();
    }
}
