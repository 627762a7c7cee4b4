/*
 * Sweeps the check radius from disStart toward disEnd over _changeTime and back again, running the
 * distance check every frame on the way. Action replaces the base Action entirely, so the mode
 * state, buff, ground and radius update checks don't apply; only death ends it early. When time
 * counts back to zero it ends, and End broadcasts Skill_TriggerCheckEnd first with false from the
 * base and then with true.
 */
using UnityEngine;

public class SkillTrigger_CheckDistanceAnimation : SkillTrigger_CheckDistance
{
    private float _changeTime;

    private float _disStart;
    private float _disEnd;

    private float _curTime;

    private int value = 1;

    private float _baseScale = 1f;
    public SkillTrigger_CheckDistanceAnimation(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float disStart, float disEnd, float changeTime, float checkInterval, bool update = false)
        : base(index, subSkillBase, condition, disStart, checkInterval, update)
    {
        _disStart = disStart;
        _disEnd = disEnd;
        _changeTime = changeTime;
        _checkInterval = checkInterval;
        value = 1;

    }

    public override void Start()
    {
        base.Start();
        _checkDis = _disStart;
        _baseScale = _subSkill.Ctrl.ppData.ModelRadius / _subSkill.Ctrl.ppData.BaseRadius;
    }

    public override void Action()
    {
        if (_subSkill.Ctrl.HasDead)
        {
            End();
            return;
        }

        _curTime += Time.deltaTime * value;
        if (value == 1)
        {
            if (_curTime >= _changeTime)
            {
                value = -1;
            }
        }
        else
        {
            // On the way back the time is reduced twice per frame, so the return takes half as
            // long: with changeTime 1 it lasts about 0.5 s.
            _curTime += Time.deltaTime * value;
            if (_curTime <= 0)
            {
                value = 1;
                End();
            }
        }

        // The fraction can step slightly past 1 or below 0, and Mathf.Lerp clamps it to the ends.
        _checkDis = Mathf.Lerp(_disStart, _disEnd, _curTime / _changeTime);
        CheckDis();
    }

    public override void End()
    {
        base.End();
        SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, true);
    }
}
