/*
 * Turns the caster about its vertical axis toward the side the target is on, at a fixed speed.
 * Each Action adds the frame's turn to a running total and stops once the total reaches the
 * configured angle. End then broadcasts MoveEnd with true.
 */
using SkillTrigger;
using UnityEngine;

public class SkillTrigger_RotateBody : SkillTriggerBase
{
    private int _isRight;
    private float _rotateSpeed;
    private float _angle;
    private float _haveRotateValue;

    public SkillTrigger_RotateBody(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition,
        float rotateSpeed, float angle) : base(index, subSkillBase, condition)
    {
        _rotateSpeed = rotateSpeed;
        _angle = angle;
    }

    public override void Start()
    {
        base.Start();
        // The target's x in the caster's local space picks the turn side: positive gives +1
        // (right), and zero or negative gives -1.
        _isRight = _subSkill.Ctrl.SelfTrans.InverseTransformPoint(_subSkill.SkillTarget.TargerPos).x > 0.0f ? 1 : -1;
    }

    public override void Action()
    {
        base.Action();
        // The total is in degrees. For example, rotateSpeed 180 with angle 90 ends after about 0.5
        // s, and the frame that crosses the angle does not rotate.
        _haveRotateValue += Time.deltaTime * _rotateSpeed;
        if (_haveRotateValue >= _angle)
        {
            End();
            return;
        }

        _subSkill.Ctrl.SelfTrans.Rotate(_isRight * Time.deltaTime * _rotateSpeed * Vector3.up);
    }

    public override void End()
    {
        base.End();
        SubSkill.Notify.broadcast((ushort)NotifyIdDefine.MoveEnd, true);
    }
}
