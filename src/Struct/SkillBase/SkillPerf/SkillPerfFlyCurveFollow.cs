/*
 * Finishes a curved flying sub-skill like SkillPerfFlyBase. The difference is that on a hit, each
 * queued follow-up keeps its own target but adds the owner's current rotation to its start euler.
 * The follow-up is aimed at the last-hit player before it starts.
 */
using UnityEngine;

public class SkillPerfFlyCurveFollow : SkillPerfFlyBase
{
    public SkillPerfFlyCurveFollow(SubSkillBase subSkill) : base(subSkill)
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
                    SkillTarget skillTarget = _nextSubSkill[i].SkillTarget;
                    // Adds to the stored rotation rather than replacing it, e.g. a stored (0, 30,
                    // 0) with the owner at (0, 90, 0) becomes (0, 120, 0).
                    skillTarget.StartEuler += _subSkill.Ctrl.SelfTrans.eulerAngles;
                    skillTarget.TargetId = _subSkill.LastHitPlayer.OwnerID;
                    _nextSubSkill[i].SetSkillTarget(skillTarget);
                    _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
                }
            }

        }
        else
        {
            _subSkill.PlayHitFx();
        }
        _subSkill.RecycleGo();
    }
}
