/*
 * Moves the skill effect object in a circle around the caster's body or hand. Each Action first
 * recomputes the radius bonus and pushes a matching linear speed to SubSkillAround. Calcute then
 * advances the orbit angle and produces the effect's position and rotation, which Action applies.
 * Subclasses override Calcute, Action and SetVelocity to add flying behaviour on top of this
 * orbit.
 */
using UnityEngine;

public class SkillTrigger_PlayAround : SkillTrigger.SkillTriggerBase
{
    public const int OutsideAngle = -20;
    public const int InsideAngle = 90;

    protected FlyActionBase _flyParam;
    protected string[] _actionParam;
    protected float _defaultRunningSpeed;
    protected float _speed;
    protected float _radius;
    protected float _startAngle;
    protected Vector3 _startBackPos;
    protected int _forward;
    protected BodyBips _bip;

    protected float _radiusAdd;
    protected Vector3 _calculatePos;
    protected Quaternion _calculateRot;
    protected Quaternion _fxRot;
    protected float _angleOffset;
    protected bool _hide;             //hide fx vefore behavior active

    public float SpeedFloat { set { _speed = value; } }
    public virtual float StartAngle { set { _startAngle = value; } get { return _startAngle; } }

    /// <summary>
    /// Both speeds scale with the KnifeSpeed_1 bonus; a base of 180 with a bonus of 0.5 gives 270.
    /// </summary>
    protected float Speed => _speed * (1f + _subSkill.Ctrl.TotalAddition.Add.KnifeSpeed_1);
    protected float RunningSpeed => _defaultRunningSpeed * (1f + _subSkill.Ctrl.TotalAddition.Add.KnifeSpeed_1);
    public SkillTrigger_PlayAround(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip, float angleOffset = OutsideAngle, bool hide = true) :
        base(index, subSkillBase, condition)
    {
        _hide = hide;
        _speed = speed;
        _radius = radius;
        _startAngle = startAngle;
        _forward = forward;
        _bip = bodyBip;
        _angleOffset = angleOffset;
        // Stored separately, so later changes to _speed, through SpeedFloat or a subclass, leave
        // the orbit rate RunningSpeed unchanged.
        _defaultRunningSpeed = _speed;
    }

    public override void Start()
    {
        base.Start();
        // Keeps only yaw and turns the effect by the start angle, dropping any pitch or roll it
        // had.
        SubSkill.Fx.transform.rotation = Quaternion.Euler(0, SubSkill.Fx.transform.eulerAngles.y + _startAngle, 0);
    }

    public override void Action()
    {
        base.Action();
        SetVelocity();
        Calcute();
        _subSkill.Fx.transform.rotation = _fxRot;
        _subSkill.Fx.transform.position = _calculatePos;
    }

    protected virtual void Calcute()
    {
        // The angle is in degrees and its sign follows _forward. At RunningSpeed 90 and a 0.02 s
        // frame it moves 1.8 degrees.
        _startAngle += _forward * RunningSpeed * UnityEngine.Time.deltaTime;
        _fxRot = Quaternion.Euler(0, _startAngle + _angleOffset * _forward, 0);
        _calculateRot = Quaternion.Euler(0, _startAngle, 0);
        // The position is the anchor plus a left vector (forward 1) or right vector (otherwise) of
        // length radius × (1 + _radiusAdd), rotated by the angle. Any other bip value leaves
        // _calculatePos as it was.
        if (_bip == BodyBips.Body)
            _calculatePos = _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position + _calculateRot * (_forward == 1 ? Vector3.left : Vector3.right) * _radius * (1 + _radiusAdd);
        else if (_bip == BodyBips.Hand)
            _calculatePos = _subSkill.Ctrl.modelEntity.Hand.position + Vector3.up * 0.5f + _calculateRot * (_forward == 1 ? Vector3.left : Vector3.right) * _radius * (1 + _radiusAdd);
    }


    /// <summary>
    /// 弦月刀角度改变 fly:true飞行状态 fly false奔跑状态   避免bip骨骼变化
    /// </summary>
    protected virtual void SetBlateAngle(bool isFly)
    {
        Vector3 angle;
        // Child 0 of the effect must exist. Flying sets its local yaw to 0, while orbiting sets it
        // to OutsideAngle for forward 1 and InsideAngle otherwise.
        if (isFly)
        {
            angle = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
            angle.y = 0;
            _subSkill.Fx.transform.GetChild(0).localEulerAngles = angle;
        }
        else
        {
            if (_forward == 1)
            {
                angle = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
                angle.y = OutsideAngle;
                _subSkill.Fx.transform.GetChild(0).localEulerAngles = angle;
            }
            else
            {
                angle = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
                angle.y = InsideAngle;
                _subSkill.Fx.transform.GetChild(0).localEulerAngles = angle;
            }
        }
    }

    /// <summary>
    /// Computes the speed along a circle of radius 5 × (1 + _radiusAdd): 6.28 × radius is its
    /// circumference and 360 / RunningSpeed is the seconds per turn. With no bonus and RunningSpeed
    /// 180 this gives 31.4 / 2 = 15.7. The sub-skill is used as a SubSkillAround.
    /// </summary>
    protected virtual void SetVelocity()
    {
        // KnifeRadius_1 widens the forward-1 orbit and KnifeRadius_2 the other direction.
        _radiusAdd = _forward == 1 ? _subSkill.Ctrl.TotalAddition.Add.KnifeRadius_1 : _subSkill.Ctrl.TotalAddition.Add.KnifeRadius_2;

        (_subSkill as SubSkillAround).SetSpeed(6.28f * (5 * (1 + _radiusAdd)) / (360 / RunningSpeed));
    }

    protected void ResetPosition()
    {
        // Calcute also advances the angle by one frame's step, so a reset moves the orbit slightly
        // forward. The height is then pinned to a fixed y.
        Calcute();
        if (_subSkill.Fx != null)
        {
            _subSkill.Fx.transform.rotation = _fxRot;
            _calculatePos.y = 2.255085f;
            _subSkill.Fx.transform.position = _calculatePos;
        }
    }

    public override void End()
    {
        base.End();
    }
}
