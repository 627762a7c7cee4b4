/*
 * Moves the effect along a vertical arc toward a point two units above a player target's health
 * bar. Start looks up the target by the skill target's ID, broadcasting Skill_TriggerCheckEnd with
 * false if there is none, and builds a FlyAction_CurveVertical from _normalTime and an arc height.
 * Action retracks the end point while the target lives and feeds both points to FlyUpdate. When
 * the remaining distance reaches 0, it adds the target to the hit history, broadcasts a
 * Skill_Rotate_Collider Enter hit for it, and ends.
 */
using UnityEngine;

/// <summary>
/// 火电鳗--绿色电
/// </summary>
public class SkillTrigger_CurveVerticalFollow : SkillTrigger.SkillTriggerBase
{
    private float _normalTime;
    private FlyAction_CurveVertical _flyAction;
    private CharacterBaseCtrl _target;
    private Vector3 _startPos;
    private Vector3 _endPos;
    private float _height;

    private float _remainDis = 1;
    public SkillTrigger_CurveVerticalFollow(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float normalTime,float height) : base(index, subSkillBase, condition)
    {
        _normalTime = normalTime;
        _height = height;
    }

    public override void Start()
    {
        base.Start();
        
        _startPos = _subSkill.Fx.transform.position;
        _target = RoomDataManager.instance.GetPlayerCtrl(SubSkill.SkillTarget.TargetId);
        if (_target == null)
        {
            SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
            return;
        }
        _endPos = _target.modelEntity.Transform_HpBar.position + Vector3.up * 2;
        float currentMagnitude= SkillTools.XZMagnitude(_startPos, _endPos);
        // Arc height grows with ground distance from a floor of 6: 10 units gives 12, and 5 or
        // less gives 6.
        float height = Mathf.Max(6f, (currentMagnitude / 5f) * 6f);
        _flyAction = new FlyAction_CurveVertical(_normalTime, height);
    }

    public override void Action()
    {
        base.Action();
        // Once the target dies the last end point stays fixed and the effect lands there.
        if (!_target.HasDead)
        {
            _endPos = _target.modelEntity.Transform_HpBar.position+Vector3.up*2.0f;
        }
        _remainDis = _flyAction.FlyUpdate(_subSkill.Fx, _startPos, _endPos);
        if (_remainDis == 0)
        {
            if (_target != null)
            {
                SubSkill.CheckHistory(_target.GetComponent<Collider>(), 999f);
                SubSkill.Notify.broadcast(MessageName.Skill_Rotate_Collider, _target.GetComponent<Collider>(), _target.transform.position, SkillCollider.OnTriggerType.Enter);
            }
            else
            {
                SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, true);
            }
            End();
        }
    }

    public override void End()
    {
        base.End();
        
    }
}
