/*
 * Bounces a flying sub-skill to a new target after a short pause. SkillFinish ends every trigger
 * except the fly trigger. On a hit it waits a time derived from the rune skill's Speed, then ends
 * the fly trigger. If the owner is alive and a last-hit player exists, each queued follow-up picks
 * a target other than that player, the Fx is re-aimed toward it, and the follow-up starts with the
 * Fx and the hit history. Without a hit, a queue or a target, it plays the hit effect and
 * recycles.
 */
using UnityEngine;

public class SkillPerfFlyChain : SkillPerfFlyBase
{

    /// <summary>
    /// Latest FinishByHit value; the delayed callback reads this field rather than the argument.
    /// </summary>
    private bool _finishiByHit;

    public SkillPerfFlyChain(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void SkillFinish(bool FinishByHit)
    {
        RuneSkillData skillData = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.GetRuneSkillData(_subSkill.MainSkillId);
        // Held back so the fly trigger keeps running through the delay and is ended only by the
        // callback or by the non-hit branch.
        SkillTrigger.SkillTriggerBase flyTigger = null;
        if (_subSkill.Triggers != null)
        {
            int iCount = _subSkill.Triggers.Length;
            _subSkill.Notify.CleanUp();
            for (int i = 0; i < iCount; i++)
            {
                if (_subSkill.Triggers[i] is SkillTrigger_Fly)
                {
                    flyTigger = _subSkill.Triggers[i];
                    continue;
                }
                _subSkill.Triggers[i].End();
            }
        }

        _finishiByHit = FinishByHit;

        // The delay is 4 / Speed * 200, clamped to 0..200. For example, Speed 8 gives 100 and
        // Speed 2 gives 400, clamped to 200. Speed 0 gives infinity, which also clamps to 200.
        int useTime = (int)Mathf.Clamp(4f / skillData.Speed * 200f, 0f, 200f);
        if (_finishiByHit)
        {
            TimerSystem.Inst.AddTimer(useTime, () =>
            {
                if (flyTigger != null)
                {
                    flyTigger.End();
                }

                // Conditions are checked when the callback runs, so a death of the owner during
                // the delay is seen here.
                if (_subSkill.Ctrl != null && !_subSkill.Ctrl.HasDead && _finishiByHit && _subSkill.LastHitPlayer != null)
                {
                    Collider collider = _subSkill.Fx.GetComponent<Collider>();
                    if (_nextSubSkill != null)
                    {
                        bool findNext = true;
                        int nextCount = _nextSubSkill.Count;
                        for (int i = 0; i < nextCount; i++)
                        {
                            CharacterBaseCtrl target = SkillTools.GetSkillTarget_RemoveSomedies(
                                _subSkill.Fx.transform.position,
                                _subSkill.Ctrl,
                                _subSkill.SkillTarget.TargetType,
                                new CharacterBaseCtrl[] { _subSkill.LastHitPlayer },
                                7f);
                            if (target == null)
                            {
                                continue;
                            }
                            SubSkillBase nextSkill = _nextSubSkill[i];
                            findNext = false;
                            Vector3 euler = Quaternion.LookRotation((target.transform.position - _subSkill.Fx.transform.position).normalized).eulerAngles;
                            _subSkill.Fx.transform.rotation = Quaternion.Euler(euler);
                            // Overwrites this sub-skill's own SkillTarget with the new direction,
                            // position and target id before passing it to the follow-up.
                            _subSkill.SkillTarget = new SkillTarget(euler,
                                _subSkill.Fx.transform.position,
                                target.OwnerID,
                                _subSkill.SkillTarget.TargetType,
                                false);
                            nextSkill.SetSkillTarget(_subSkill.SkillTarget);
                            nextSkill.SetFx(_subSkill.Fx);
                            nextSkill.StartLogic(_subSkill.Ctrl.OwnerID);
                            nextSkill.SetNextSkillHitHistory(_subSkill.HitHistory);
                        }

                        if (findNext)
                        {
                            _subSkill.PlayHitFx();
                            _subSkill.RecycleGo();
                            return;
                        }
                    }
                    else
                    {
                        _subSkill.PlayHitFx();
                        _subSkill.RecycleGo();
                        return;
                    }
                }
                else
                {
                    _subSkill.PlayHitFx();
                    _subSkill.RecycleGo();
                }
                return;
            }, true);
        }
        else
        {
            if (flyTigger != null)
            {
                flyTigger.End();
            }
            _subSkill.PlayHitFx();
            _subSkill.RecycleGo();
        }
    }
}
