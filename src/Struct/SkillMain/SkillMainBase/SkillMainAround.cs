/*
 * Manages a ring of sub-skills kept in the first sub-skill queue. Adding clones the configured
 * first sub-skill under a numbered id and starts it; removing fast-stops the last one. Both then
 * wait for a fixed update and re-space the ring, giving each member's PlayAround trigger an evenly
 * spaced start angle and reapplying the fly state. ActiveFly, Reset and ActiveFx push one setting
 * to every member, each cast to SubSkillAround.
 */
using System.Collections;
using UnityEngine;

public class SkillMainAround : SkillMain
{
    /// <summary>
    /// Last value given to ActiveFly; Alignment reapplies it to every member so newly added ones
    /// match.
    /// </summary>
    protected bool _activeFly;

    public AroundSkillType AroundSkilType;

    /// <summary>
    /// Only ever incremented, e.g. a first member with id "s1" gives added ids "s1_1", then "s1_2".
    /// </summary>
    protected int _newAddId;

    public virtual void AddSkillBase()
    {
        _newAddId++;
        SubSkillQueue mSubSkills = _subSkills[0];
        SubSkillBase lastSkill = mSubSkills[0];
        // Uses element 0 of a fresh GetFirstSkillBase result, built for the same owner as the
        // first ring member.
        SubSkillBase addSkill = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.GetConfig(_mainSkillId).GetFirstSkillBase(lastSkill.Ctrl)[0];
        addSkill.SetSubSkillId(lastSkill.SubSkillId + "_" + _newAddId);
        mSubSkills.Add(addSkill);
        addSkill.StartLogic(lastSkill.Ctrl.OwnerID);
        GameModeManager.Instance.StartCoroutine(DelayAlignment());
    }

    public virtual void RemoveSkillBase()
    {
        SubSkillQueue mSubSkills = _subSkills[0];
        // Removal always takes the member at the end of the queue.
        SubSkillBase lastSkill = mSubSkills[mSubSkills.Count - 1];
        mSubSkills.Remove(lastSkill);
        lastSkill.FastStop();
        GameModeManager.Instance.StartCoroutine(DelayAlignment());
    }

    public IEnumerator DelayAlignment()
    {
        yield return new WaitForFixedUpdate();
        Alignment();
    }

    protected virtual void Alignment()
    {
        SubSkillQueue mSubSkills = _subSkills[0];
        int icount = mSubSkills.Count;
        Vector3 dersire = mSubSkills[0].Fx.transform.localEulerAngles;
        // Even spacing, e.g. 4 members give 90 degrees, so start angles 0, 90, 180 and 270.
        float degress = 360f / (float)icount;
        for (int i = 0;i < icount;i++)
        {
            SubSkillBase skill = mSubSkills[i];
            for (int j = 0, jCount = skill.Triggers.Length; j < jCount; j++)
            {
                if (skill.Triggers[j] is SkillTrigger_PlayAround)
                {
                    ((SubSkillAround)skill).ActiveFly(_activeFly);
                    ((SkillTrigger_PlayAround)skill.Triggers[j])
                        .StartAngle = i * degress;
                    break;
                }
            }

            // Every member's Fx is enabled after alignment, including members without a PlayAround
            // trigger.
            skill.Fx.SetActive(true);
        }
    }

    public virtual void ActiveFly(bool activeFly)
    {
        _activeFly = activeFly;
        SubSkillQueue mSubSkills = _subSkills[0];
        if (mSubSkills != null)
        {
            int iCount = (mSubSkills).Count;
            for (int i = 0; i < iCount; i++)
            {
                ((SubSkillAround)mSubSkills[i]).ActiveFly(activeFly);
            }
        }
    }

    public virtual void Reset()
    {
        SubSkillQueue mSubSkills = _subSkills[0];
        if (mSubSkills != null)
        {
            int iCount = (mSubSkills).Count;
            for (int i = 0; i < iCount; i++)
            {
                ((SubSkillAround)mSubSkills[i]).Reset();
            }
        }
    }

    public virtual void ActiveFx(bool active)
    {
        SubSkillQueue mSubSkills = _subSkills[0];
        if (mSubSkills != null)
        {
            int iCount = (mSubSkills).Count;
            for (int i = 0; i < iCount; i++)
            {
                ((SubSkillAround)mSubSkills[i]).Fx.SetActive(active);
            }
        }
    }
}
