/*
 * Finishes a flying sub-skill after ending its unfinished triggers. On a hit it starts each queued
 * follow-up with this sub-skill's target; otherwise it plays the hit effect. It recycles the
 * sub-skill in both cases.
 */
using UnityEngine;

public class SkillPerfFlyBase : SkillPerfBase
{
    public SkillPerfFlyBase(SubSkillBase subSkill) : base(subSkill)
    {
    }
       
    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();
        if (_subSkill.Triggers != null)
        {
            int iCount = _subSkill.Triggers.Length;
            for (int i = 0; i < iCount; i++)
            {
                if (_subSkill.Triggers[i].TriggerState != SkillTrigger.TriggerState.End)
                {
                    _subSkill.Triggers[i].End();
                }
            }
        }

        if (FinishByHit)
        {
            if (_nextSubSkill != null)
            {
                for (int i = 0; i < _nextSubSkill.Count; i++)
                {
                    // Follow-ups receive this sub-skill's target as it stands, with no new
                    // position or rotation.
                    _nextSubSkill[i].SetSkillTarget(_subSkill.SkillTarget);
                    _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
                }
            }
            
        }else
        {
            _subSkill.PlayHitFx();
        }
        _subSkill.RecycleGo();
    }
}
