/*
 * Chains a hit on to one more target. When the sub-skill ends by a hit, its owner is alive and a
 * last-hit player exists, each queued follow-up asks SkillTools for a target, excluding every
 * player already hit. The Fx is turned toward that target, and the follow-up starts there with the
 * Fx and the hit history. In every other case, including when no follow-up finds a target, it
 * plays the hit effect and recycles.
 */
using UnityEngine;

public class SkillPerfFlashChain_Once : SkillPerfFlyBase
{
    /// <summary>
    /// Copy of the FinishByHit argument from the most recent SkillFinish call.
    /// </summary>
    private bool _finishiByHit;

    public SkillPerfFlashChain_Once(SubSkillBase subSkill) : base(subSkill)
    {
    }

    public override void SkillFinish(bool FinishByHit)
    {
        RuneSkillData skillData = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.GetRuneSkillData(_subSkill.MainSkillId);
        if (_subSkill.Triggers != null)
        {
            int iCount = _subSkill.Triggers.Length;
            // Every trigger is ended here, without the End-state check used by the other finish
            // methods.
            _subSkill.Notify.CleanUp();
            for (int i = 0; i < iCount; i++)
            {
                _subSkill.Triggers[i].End();
            }
        }

        _finishiByHit = FinishByHit;

        if (_finishiByHit)
        {
            if (_subSkill.Ctrl != null && !_subSkill.Ctrl.HasDead && _finishiByHit && _subSkill.LastHitPlayer != null)
            {
                if (_nextSubSkill != null)
                {
                    bool findNext = true;
                    int nextCount = _nextSubSkill.Count;
                    // The exclusion list holds every player id in the hit history, resolved to
                    // controllers through RoomDataManager.
                    CharacterBaseCtrl[] hitPlayers = new CharacterBaseCtrl[_subSkill.HitHistory.Keys.Count];
                    int j = 0;
                    foreach (string id in _subSkill.HitHistory.Keys)
                    {
                        hitPlayers[j] = RoomDataManager.instance.GetPlayerCtrl(id);
                        j++;
                    }
                    for (int i = 0; i < nextCount; i++)
                    {
                        CharacterBaseCtrl target = SkillTools.GetSkillTarget_RemoveSomedies(
                            _subSkill.Fx.transform.position,
                            _subSkill.Ctrl,
                            _subSkill.SkillTarget.TargetType,
                            hitPlayers,
                            7f);
                        // A follow-up without a target is skipped; findNext stays true only if
                        // every follow-up was skipped.
                        if (target == null)
                        {
                            continue;
                        }
                        SubSkillBase nextSkill = _nextSubSkill[i];
                        findNext = false;
                        // The Fx-to-target direction becomes both the Fx rotation and the
                        // follow-up's start euler, e.g. a target straight along +z gives (0, 0,
                        // 0).
                        Vector3 euler = Quaternion.LookRotation((target.transform.position - _subSkill.Fx.transform.position).normalized).eulerAngles;
                        _subSkill.Fx.transform.rotation = Quaternion.Euler(euler);
                        // The target id passed on is the last-hit player's, not the newly chosen
                        // target's.
                        SkillTarget skillTarget = new SkillTarget(euler,
                            _subSkill.Fx.transform.position,
                            _subSkill.LastHitPlayer.OwnerID,
                            _subSkill.SkillTarget.TargetType,
                            false);
                        nextSkill.SetSkillTarget(skillTarget);
                        nextSkill.SetFx(_subSkill.Fx);
                        nextSkill.StartLogic(_subSkill.Ctrl.OwnerID);
                        nextSkill.SetNextSkillHitHistory(_subSkill.HitHistory);
                    }

                    // When at least one follow-up started, RecycleGo is skipped, leaving the Fx
                    // alive for the follow-ups.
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
            }else
            {
                _subSkill.PlayHitFx();
                _subSkill.RecycleGo();
                return;
            }
        }else
        {
            _subSkill.PlayHitFx();
            _subSkill.RecycleGo();
            return;
        }
    }
}
