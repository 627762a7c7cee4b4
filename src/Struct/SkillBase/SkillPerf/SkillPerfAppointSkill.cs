/*
 * Finishes a sub-skill like the base class by ending every unfinished trigger. Instead of calling
 * RecycleGo, it returns the Fx to GamePool after a 2000 timer delay.
 */
using UnityEngine;

public class SkillPerfAppoint : SkillPerfBase
{
    public SkillPerfAppoint(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();

        int iCount = _subSkill.Triggers.Length;
        for (int i = 0; i < iCount; i++)
        {
            if (_subSkill.Triggers[i].TriggerState != SkillTrigger.TriggerState.End)
            {
                _subSkill.Triggers[i].End();
            }
        }

        if (_subSkill.Fx != null)
        {
            // The lambda reads _subSkill.Fx when the timer fires, not when it is scheduled.
            TimerSystem.Inst.AddTimer(2000, () =>
            {
                GamePool.instance.RecycleGO(_subSkill.Fx.name, _subSkill.Fx.transform);
            }, true);
        }
    }
}
