using UnityEngine;

public class SkillPerfDelayDamage : SkillPerfBase
{
    public SkillPerfDelayDamage(SubSkillBase subSkill) : base(subSkill)
    {
    }

    /// <summary>
    /// RecycleGo is never called here: the same Fx is handed on, so it stays live for the queued
    /// skills.
    /// </summary>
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

        if (_nextSubSkill != null)
        {
            for (int i = 0; i < _nextSubSkill.Count; i++)
            {
                SkillTarget skillTarget = new SkillTarget(
                    _subSkill.SkillTarget.StartEuler,
                    _subSkill.Fx == null
                        ? _subSkill.SkillTarget.StartPos
                        : _subSkill.Fx.transform.position,
                    "0",
                    _subSkill.SkillTarget.TargetType,
                    false);
                _nextSubSkill[i].SetFx(_subSkill.Fx);
                // Each queued skill gets this skill's hit history as well as its Fx, so it
                // continues from this one.
                _nextSubSkill[i].SetNextSkillHitHistory(_subSkill.HitHistory);
                _nextSubSkill[i].SetSkillTarget(skillTarget);
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
            }
        }
    }
}
