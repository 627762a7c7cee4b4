/*
 * Finishes a sub-skill by ending its unfinished triggers, starting every queued follow-up however
 * it finished, and then recycling it.
 */
using UnityEngine;

public class SkillPerf_NextSkill : SkillPerfBase
{
    public SkillPerf_NextSkill(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();
        int iCount = _subSkill.Triggers != null ? _subSkill.Triggers.Length : 0;
        for (int i = 0; i < iCount; i++)
        {
            if (_subSkill.Triggers[i].TriggerState != SkillTrigger.TriggerState.End)
            {
                _subSkill.Triggers[i].End();
            }
        }

        if (_nextSubSkill != null)
        {
            for (int i = 0; i < _nextSubSkill.Count; i++)
            {
                // Follow-ups keep whatever target they already hold; only the owner id is passed
                // in.
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
            }
        }
        _subSkill.RecycleGo();
    }
}
