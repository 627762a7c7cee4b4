/*
 * Spins the effect around its local up axis at _speed degrees per second, starting once _delayTime
 * seconds have passed since the trigger began acting.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_FxRotation_Speed : SkillTrigger.SkillTriggerBase
{
    private float _speed;
    private float _delayTime;
    private float _rotateTime;
    private float _time;

    public SkillTrigger_FxRotation_Speed(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float Speed, float rotateTime, float delayTime = 0)
        : base(index, subSkillBase, condition)
    {
        _speed = Speed;
        _delayTime = delayTime;
        _rotateTime = rotateTime;
    }

    public override void Start()
    {
        base.Start();

    }

    public override void Action()
    {
        base.Action();
        _time += Time.deltaTime;
        if (_time >= _delayTime)
        {
            // Scaling by frame time keeps the turn rate steady whatever the frame rate: with
            // _speed 90, half a second adds 45 degrees.
            _subSkill.Fx.transform.Rotate(Vector3.up, _speed * Time.deltaTime);
        }
    }
}
