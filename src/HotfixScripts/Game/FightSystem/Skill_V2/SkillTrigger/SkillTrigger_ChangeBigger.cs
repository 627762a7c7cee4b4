/*
 * Grows the character over time. Start records the current local scale and model radius and their
 * values multiplied by the scale factor. Action lerps both toward those targets by elapsed time
 * over _changeTime, and ends the trigger once that time is passed or the character has died.
 */
using UnityEngine;

/// <summary>
/// 变巨大
/// </summary>
public class SkillTrigger_ChangeBigger : SkillTrigger.SkillTriggerBase
{
    private float _biggerScale;
    private float _time;


    private float _changeTime;

    private float _modelRadiusStart;
    private float _modelRadiusEnd;

    private UnityEngine.Vector3 _scaleStart;
    private UnityEngine.Vector3 _scaleEnd;
    public SkillTrigger_ChangeBigger(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float changeTime, float scale) : base(index, subSkillBase, condition)
    {
        _biggerScale = scale;
        _changeTime = changeTime;
    }

    public override void Start()
    {
        base.Start();
        _time = 0;
        _modelRadiusStart = _subSkill.Ctrl.ppData.ModelRadius;
        _modelRadiusEnd = _subSkill.Ctrl.ppData.ModelRadius * _biggerScale;
        _scaleStart = _subSkill.Ctrl.transform.localScale;
        _scaleEnd = _subSkill.Ctrl.transform.localScale * _biggerScale;
    }

    public override void Action()
    {
        base.Action();
        if (_subSkill.Ctrl.HasDead)
        {
            End();
            return;
        }

        _time += UnityEngine.Time.deltaTime;
        if (_time <= _changeTime)
        {
            // For changeTime 2 and scale 1.5, at 1 second the fraction is 0.5, so scale and radius
            // stand at 1.25 times their start values; the frame that passes _changeTime ends
            // without writing the end values.
            _subSkill.Ctrl.transform.localScale = Vector3.Lerp(_scaleStart, _scaleEnd, _time / _changeTime);
            _subSkill.Ctrl.ppData.ModelRadius = Mathf.Lerp(_modelRadiusStart, _modelRadiusEnd, _time / _changeTime);
        }
        else
        {
            End();
        }
    }

    public override void End()
    {
        base.End();
    }
}
