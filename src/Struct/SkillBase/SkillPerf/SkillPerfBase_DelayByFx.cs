/*
 * Delays the end of a sub-skill. SkillFinish ends only the fly triggers, optionally spawns a
 * finish effect at the Fx, and starts a timer. When the timer fires, Finish recycles that effect,
 * ends the remaining triggers, starts each queued follow-up where the sub-skill ended, and
 * recycles it. FastFinish removes the pending timer and recycles the effect itself.
 */
using UnityEngine;

public class SkillPerfBase_DelayByFx : SkillPerfBase
{
    private float _delayTime;
    private string _finishFxStr;
    private GameObject _finishFx;

    /// <summary>
    /// Handle returned by AddModeTimer, kept so FastFinish can remove the pending Finish call.
    /// </summary>
    private TimerSystem.TimerBase _timer;

    public SkillPerfBase_DelayByFx(SubSkillBase subSkill, float delayTime, string finishFx) : base(subSkill)
    {
        _delayTime = delayTime;
        _finishFxStr = finishFx;
    }

    public override void FastFinish()
    {
        // Base cleanup runs first; the spawned finish effect is recycled here because Finish,
        // which normally recycles it, is taken off the timer below.
        base.FastFinish();
        if (_finishFx != null)
        {
            GamePool.instance.RecycleGO(_finishFx.name, _finishFx.transform);
        }

        if (_timer != null)
        {
            TimerSystem.Inst.Remove(_timer);
        }
    }

    public override void SkillFinish(bool FinishByHit)
    {
        if (_subSkill.Triggers != null)
        {
            int iCount = _subSkill.Triggers.Length;
            for (int i = 0; i < iCount; i++)
            {
                // Only fly triggers are ended now; the other triggers stay active until Finish
                // ends them after the delay.
                if (_subSkill.Triggers[i] is SkillTrigger_Fly)
                {
                    _subSkill.Triggers[i].End();
                }
            }
        }

        if (!string.IsNullOrEmpty(_finishFxStr) && _subSkill.Fx != null)
        {
            _finishFx = GamePool.instance.GetGO(_finishFxStr, true, GamePool.PoolType.Effect);
            _finishFx.transform.position = _subSkill.Fx.transform.position;
            Vector3 finishFxPos = _subSkill.Fx.transform.position;
            // Keeps the Fx's x and z but pins the height, e.g. an Fx at (3, 2, 5) places the
            // effect at (3, 0.5, 5).
            finishFxPos.y = 0.5f;
            _finishFx.transform.position = finishFxPos;
        }
        // delayTime is scaled by 1000 and rounded, e.g. 0.35 gives 350.
        _timer = TimerSystem.Inst.AddModeTimer(Mathf.RoundToInt(_delayTime * 1000f), Finish, true);
        return;
    }

    private void Finish()
    {
        if (_finishFx != null)
        {
            GamePool.instance.RecycleGO(_finishFx.name, _finishFx.transform);
        }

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

        if (_nextSubSkill != null)
        {
            for (int i = 0; i < _nextSubSkill.Count; i++)
            {
                // Each follow-up starts at the Fx position, or at the original start position if
                // there is no Fx, with zero rotation and target id "0".
                SkillTarget skillTarget = new SkillTarget(
                    Vector3.zero,
                    _subSkill.Fx == null ? _subSkill.SkillTarget.StartPos : _subSkill.Fx.transform.position,
                    "0",
                    _subSkill.SkillTarget.TargetType,
                    false);
                _nextSubSkill[i].SetSkillTarget(skillTarget);
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
            }
        }
        _subSkill.RecycleGo();
    }
}
