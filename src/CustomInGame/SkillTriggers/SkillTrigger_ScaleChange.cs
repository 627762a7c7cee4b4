/*
 * Pulses the caster's uniform scale for as long as Action keeps being called. The scale moves
 * between its value at construction and that value times the factor, taking the given time in each
 * direction. End restores the original scale.
 */
using System;
using SkillTrigger;
using UnityEngine;

public class SkillTrigger_ScaleChange : SkillTriggerBase
{
    private float _targetScale;
    private float _scale;
    private float _time;
    private float _curTime;
    private bool bigger;
    public SkillTrigger_ScaleChange(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition,float scaleXishu,float time) : base(index, subSkillBase, condition)
    {
        // The base scale is read from x alone and captured in the constructor, not in Start.
        _scale =  _subSkill.Ctrl.transform.localScale.x;
        _targetScale = _scale * scaleXishu;
        _time = time;
        // Only a factor above 1 starts in the growing branch. With a factor below 1, the first
        // Action clamps _curTime to 0 and flips to growing, so the scale still heads toward the
        // target.
        if (_targetScale > _scale)
        {
            bigger = true;
        }
    }

    public override void Action()
    {
        base.Action();
        if (bigger)
        {
            _curTime += Time.deltaTime;
            // Lerp clamps its fraction. For example, base 1, factor 1.5 and time 2 give a scale of
            // 1.25 after 1 s.
            _subSkill.Ctrl.transform.localScale = Vector3.one * Mathf.Lerp(_scale, _targetScale, _curTime / _time);
            if (_curTime >= _time)
            {
                bigger = false;
                _curTime = _time;
            }
        }
        else
        {
            _curTime -= Time.deltaTime;
            _subSkill.Ctrl.transform.localScale = Vector3.one * Mathf.Lerp(_scale, _targetScale, _curTime / _time);
            if (_curTime <= 0)
            {
                _curTime = 0;
                bigger = true;
            }
        }
    }

    public override void End()
    {
        base.End();
        // End restores the scale captured at construction, whatever phase the pulse is in.
        _subSkill.Ctrl.transform.localScale = Vector3.one * _scale;
    }
}
