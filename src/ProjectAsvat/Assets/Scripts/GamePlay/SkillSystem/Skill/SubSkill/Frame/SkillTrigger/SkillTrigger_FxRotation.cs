/*
 * Turns the effect from _start to _end. Start sets the start rotation and resets the clock, and
 * each Action after _delayTime seconds interpolates by the elapsed fraction of _rotateTime.
 */
using UnityEngine;

public class SkillTrigger_FxRotation : SkillTrigger.SkillTriggerBase
{
    private Quaternion _start;
    private Quaternion _end;
    private float _delayTime;
    private float _rotateTime;
    private float _time;

    public SkillTrigger_FxRotation(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, Quaternion startQua,Quaternion endQua,float rotateTime,float delayTime = 0)
        : base(index, subSkillBase, condition)
    {
        _start = startQua;
        _end = endQua;
        _delayTime = delayTime;
        _rotateTime = rotateTime;
    }

    public override void Start()
    {
        base.Start();
        _subSkill.Fx.transform.rotation = _start;
        _time = 0;
    }

    public override void Action()
    {
        base.Action();
        _time += Time.deltaTime;
        if (_time >= _delayTime)
        {
            // Quaternion.Lerp clamps t to 0..1, so with a delay of 1 and a rotateTime of 2 the
            // effect is halfway at 2 s and stays at _end from 3 s on.
            _subSkill.Fx.transform.rotation = Quaternion.Lerp(_start, _end, (_time - _delayTime) / _rotateTime);
        }
    }
}
