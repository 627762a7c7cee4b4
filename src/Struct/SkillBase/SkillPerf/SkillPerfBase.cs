/*
 * Base finishing behaviour for one sub-skill, which also holds an optional queue of follow-up
 * sub-skills. FastFinish and SkillFinish both clear the sub-skill's notifications, end each
 * trigger not already in the End state, and recycle its game objects. ShutDown calls
 * SkillFinish(false), so a subclass that overrides SkillFinish also changes what shutting down
 * does.
 */
using UnityEngine;

public class SkillPerfBase
{
    protected SubSkillBase _subSkill;
    /// <summary>
    /// Stays null until SetNextSkill is called; subclasses check for null before starting any
    /// follow-up.
    /// </summary>
    protected SubSkillQueue _nextSubSkill;

    public SkillPerfBase(SubSkillBase subSkill)
    {
        _subSkill = subSkill;
    }

    public virtual void SetNextSkill(params SubSkillBase[] nextSkill)
    {
        _nextSubSkill = new SubSkillQueue(nextSkill);
    }

    public virtual void ShutDown()
    {
        SkillFinish(false);
    }

    public virtual void FastFinish()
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
        _subSkill.RecycleGo();
    }

    public virtual void SkillFinish(bool FinishByHit)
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
        _subSkill.RecycleGo();
    }
}
