/*
 * Spins the sub-skill's effect around the caster's vertical axis every frame and briefly slows the
 * spin when the rotating collider reaches a character. The constructor subscribes ReceiveHit to
 * the sub-skill's Skill_Rotate_Collider message, and End releases it. A hit drops _rotateSpeed to
 * 10 for 0.07 seconds; Action counts that window down, restores the default speed and blocks new
 * slowdowns for a further 0.05 seconds. Action also ends the trigger after _rotateTime seconds
 * unless that value is -1.
 */
using UnityEngine;

public class SkillTrigger_BigSwordRotation : SkillTrigger.SkillTriggerBase
{
    private float _cd = 0.3f;
    private float _defaultSpeed;
    private float _rotateSpeed;
    private float _rotateTime;

    private float _time;
    private float _speedDownTime;
    private float _speedDownClock;
    private float _hasRotateAngle;
    private CharacterBaseCtrl _target;

    private float _nextHitTime;
    public SkillTrigger_BigSwordRotation(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float rotateSpeed, float rotateTime) : base(index, subSkillBase, condition)
    {
        _defaultSpeed = rotateSpeed;
        _rotateSpeed = rotateSpeed;
        _rotateTime = rotateTime;
        SubSkill.Notify.add<Collider, Vector3, SkillCollider.OnTriggerType>(MessageName.Skill_Rotate_Collider, ReceiveHit);
    }

    private void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
    {
        if (_speedDownTime <= 0f && Time.time > _nextHitTime)
        {
            _target = collider.GetComponent<CharacterBaseCtrl>();
            if (_target != null)
            {
                _speedDownTime = 0.07f;
                _rotateSpeed = 10;
            }
        }
    }

    public override void Start()
    {
        base.Start();
        _time = 0f;

    }

    public override void End()
    {
        base.End();
        SubSkill.Notify.release<Collider, Vector3, SkillCollider.OnTriggerType>(MessageName.Skill_Rotate_Collider, ReceiveHit);
    }

    public override void Action()
    {
        base.Action();
        if (_speedDownTime>=0f)
        {
            _speedDownTime -= Time.deltaTime;

            if (_speedDownTime<=0){
                _rotateSpeed = _defaultSpeed;
                _nextHitTime = Time.time + 0.05f;
            }
        }

        if (_rotateTime != -1)
        {
            _time += Time.deltaTime;
            if (_time >= _rotateTime)
            {
                End();
            }
        }
        _hasRotateAngle += _rotateSpeed * Time.deltaTime;
        // Every 10 degrees of accumulated turn the hit history is cleared, so the same targets can
        // be hit again; at 360 degrees per second that happens about every 0.028 s, or 36 times
        // per turn.
        if (_hasRotateAngle >= 10)
        {
            _hasRotateAngle = 0;
            _subSkill.HitHistory.Clear();
        }
        _subSkill.Fx.transform.position = _subSkill.Ctrl.SelfTrans.position;
        _subSkill.Fx.transform.Rotate(Vector3.up, _rotateSpeed * Time.deltaTime);
    }
}
