/*
 * Passes the same Fx on to the next sub-skills. While the owner is alive and follow-ups are
 * queued, each one gets a target built from the current Fx position and the owner's id, receives
 * the Fx, and starts. Otherwise the Fx goes straight back to GamePool, and RecycleGo is not called
 * on either path.
 */
using UnityEngine;

public class SkillPerfFly_SameFx : SkillPerfFlyBase
{
    public SkillPerfFly_SameFx(SubSkillBase subSkill) : base(subSkill)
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
        if (!_subSkill.Ctrl.HasDead && _nextSubSkill != null)
        {
            for (int i = 0; i < _nextSubSkill.Count; i++)
            {
                _subSkill.SkillTarget = new SkillTarget(
                    _subSkill.SkillTarget.StartEuler,
                    _subSkill.Fx.transform.position,
                    _subSkill.Ctrl.OwnerID,
                    _subSkill.SkillTarget.TargetType,
                    false);
                _nextSubSkill[i].SetSkillTarget(_subSkill.SkillTarget);
                _nextSubSkill[i].SetFx(_subSkill.Fx);
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
                // Cleared after every follow-up starts, so each later follow-up begins with an
                // empty history.
                _subSkill.HitHistory.Clear();
            }
        }
        else
        {
            GamePool.instance.RecycleGO(_subSkill.Fx.name, _subSkill.Fx.transform);
        }
    }
}
