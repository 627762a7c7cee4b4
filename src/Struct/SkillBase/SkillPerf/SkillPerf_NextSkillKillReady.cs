/*
 * Makes shutdown conditional: ShutDown leaves all triggers running if any unfinished PlayFx
 * trigger still meets its condition, and otherwise ends every unfinished trigger. Unlike the base
 * ShutDown, it does not call SkillFinish, clear notifications or recycle. SkillFinish ends
 * triggers, starts all follow-ups and recycles.
 */
using UnityEngine;

public class SkillPerf_NextSkillKillReady : SkillPerfBase
{
    public SkillPerf_NextSkillKillReady(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void ShutDown()
    {
        bool shut = true;
        if (_subSkill.Triggers != null)
        {
            int j = _subSkill.Triggers.Length;
            for ( int i = 0; i < j; i++)
            {
                if (_subSkill.Triggers[i].TriggerState != SkillTrigger.TriggerState.End)
                {
                    // One matching PlayFx trigger is enough to cancel the shutdown; later
                    // iterations cannot set shut back to true.
                    if (_subSkill.Triggers[i] is SkillTrigger_PlayFx && _subSkill.Triggers[i].Condition.CheckCondition())
                    {
                        shut = false;
                    }
                }
            }
        }

        // shut also stays true when Triggers is null, which is why the null check is repeated
        // here.
        if (shut && _subSkill.Triggers != null)
        {
            int j = _subSkill.Triggers.Length;
            for (int i = 0; i < j; i++)
            { 
                if (_subSkill.Triggers[i].TriggerState != SkillTrigger.TriggerState.End)
                {
                    _subSkill.Triggers[i].End();
                }
            }
        }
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
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
            }
        }
        _subSkill.RecycleGo();
    }
}
