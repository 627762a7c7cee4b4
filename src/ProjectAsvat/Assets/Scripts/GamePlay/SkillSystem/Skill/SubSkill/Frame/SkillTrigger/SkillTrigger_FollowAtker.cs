/*
 * Keeps the sub-skill's effect object pinned to a point offset from the controller's TranFx: Start
 * snaps it there, and each Action moves it part of the way toward that point until _followTime
 * seconds have passed and End runs.
 */
using UnityEngine;

public class SkillTrigger_FollowAtker : SkillTrigger.SkillTriggerBase
{
    private float _followTime;
    private float _lerp;
    private Vector3 _offset;
    private bool _relative;
    private float _time;

    public SkillTrigger_FollowAtker(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, Vector3 offset, bool relative, float followTime, float lerp)
        : base(index, subSkillBase, condition)
    {
        _followTime = followTime;
        _lerp = lerp;
        _relative = relative;
        _offset = offset;
    }

    public override void Start()
    {
        base.Start();
        Vector3 pos = Vector3.zero;
        // When _relative is set, the offset is in TranFx's local space, so it turns and scales
        // with it; otherwise it is a plain world-space shift.
        if (_relative)
        {
            pos = _subSkill.Ctrl.TranFx.TransformPoint(_offset);
        }
        else
        {
            pos = _subSkill.Ctrl.TranFx.position + _offset;
        }
        _subSkill.Fx.transform.position = pos;
    }

    public override void Action()
    {
        base.Action();
        _time += Time.deltaTime;
        if (_time >= _followTime)
        {
            End();
            return;
        }

        Vector3 pos = Vector3.zero;
        if (_relative)
        {
            pos = _subSkill.Ctrl.TranFx.TransformPoint(_offset);
        }
        else
        {
            pos = _subSkill.Ctrl.TranFx.position + _offset;
        }
        // Each frame closes a fixed fraction _lerp of the remaining gap; with _lerp 0.5, a 4-unit
        // gap shrinks to 2, then to 1.
        _subSkill.Fx.transform.position = Vector3.Lerp(_subSkill.Fx.transform.position, pos, _lerp);
    }
}
