/// <summary>
/// Flies the sub-skill effect from its current position to the target position along a vertical
/// curve. Start reads the AnimationCurve from the effect's SkillCollider_AnimationCurve component,
/// raises the destination to at least height 1, and sets the flight time from the ground distance.
/// Action lerps the ground position and uses the curve to blend the height. End broadcasts
/// Skill_TriggerCheckEnd with true.
/// </summary>
public class SkillTrigger_CurveDrop : SkillTrigger.SkillTriggerBase
{
    private UnityEngine.Vector3 _destination;
    private UnityEngine.Vector3 _startPos;
    private UnityEngine.AnimationCurve _curve;

    private float _flyTime;
    private float _curTime;
    public SkillTrigger_CurveDrop(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition) : base(index, subSkillBase, condition)
    {
    }

    public override void Start()
    {
        base.Start();
        _curve = _subSkill.Fx.GetComponent<SkillCollider_AnimationCurve>().AnimationCurve;
        _startPos = _subSkill.Fx.transform.position;
        _destination = _subSkill.SkillTarget.TargerPos;

        if (_destination.y < 1f)
        {
            _destination.y = 1f;
        }
        // Ground distance of 10 units gives 0.6 + 10 / 20 = 1.1 seconds of flight.
        _flyTime = 0.6f + SkillTools.XZMagnitude(_subSkill.SkillTarget.TargerPos, _startPos) / 20;
    }

    public override void Action()
    {
        base.Action();
        _curTime += UnityEngine.Time.deltaTime;
        if (_curTime < _flyTime)
        {
            UnityEngine.Vector3 pos = UnityEngine.Vector3.Lerp(_startPos, _destination, _curTime / _flyTime);
            // Height is the start height plus the height gap times the curve value, so a curve
            // above 1 overshoots the destination height.
            pos.y = _startPos.y + (_destination.y - _startPos.y) * _curve.Evaluate(_curTime / _flyTime);
            _subSkill.Fx.transform.position = pos;
        }
        else
        {

            End();
        }
    }

    public override void End()
    {
        base.End();
        SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, true);

    }
}
