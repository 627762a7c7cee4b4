/*
 * Drives one orbiting blade effect that can be launched and then pulled back into its circle. The
 * constructor subscribes Fly, ResetPosition and SetFirePower to the sub-skill's notifications, and
 * End releases the same three. Each Action sets the orbit speed and calls the inherited Calcute.
 * It then places the effect from _calculatePos and _fxRot in one of three modes: launched,
 * returning or plain orbit. Fly switches between these modes and records where a return starts.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayAround_FlyCircle : SkillTrigger_PlayAround
{
    private float _flyBackTime = 0.1f;
    private bool _activeFly;
    private bool _hasFlyBack;
    private float _curTime;
    private float _firePower;
    private bool _isBiggeer;
    private float _eulerY;
    public float FirePower { get { return _firePower; } set { _firePower = value; } }
    public bool IsBigger { get { return _isBiggeer; } set { _isBiggeer = value; } }

	public SkillTrigger_PlayAround_FlyCircle(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip,float angleOffset = -20, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip,angleOffset, hide) 
	{
        _subSkill.Notify.add<bool>((ushort)SectionEnum.NormalKnightTime, Fly);
        _subSkill.Notify.add((ushort)SectionEnum.ResetPos, ResetPosition);
        _subSkill.Notify.add<float>((ushort)SectionEnum.SetFirePower, SetFirePower);
	}

    private void SetFirePower(float firePower)
    {
        _firePower = firePower;
    }

    public override void Start()
    {
        base.Start();
        if(_hide)
        {
            _subSkill.Fx.SetActive(false);
        }
    }

    /// <summary>
    /// KnifeRadius_1 gives the radius bonus for forward 1, and KnifeRadius_2 for any other
    /// direction. Fire power is added to _radiusAdd and subtracted again in the numerator, so only
    /// the bonus widens the loop, while the denominator shrinks by 1 - 2 * fire power. Example:
    /// Speed 180, fire power 0 and bonus 0 give 31.4 / 2 = 15.7. Fire power 0.25 with the same
    /// values shrinks the denominator to 1, giving 31.4.
    /// </summary>
    protected override void SetVelocity()
    {
        _radiusAdd = _firePower + (_forward == 1 ? _subSkill.Ctrl.TotalAddition.Add.KnifeRadius_1 : _subSkill.Ctrl.TotalAddition.Add.KnifeRadius_2);
        (_subSkill as SubSkillAround).SetSpeed(6.28f * (5 * (1 + _radiusAdd - _firePower)) / (360 / Speed * (1-_firePower * 2)));
    }

    public override void Action()
    {
        // Outside MissionStart nothing moves, so the effect keeps its last pose.
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
            return;
        SetVelocity();
        Calcute();
        if (!_hasFlyBack && _activeFly)
        {
            SetBlateAngle(false);
            _subSkill.Fx.transform.rotation = _fxRot;
            _subSkill.Fx.transform.position = _calculatePos;
        }
        else if(_hasFlyBack)
        {
            // Returning: the position blends from _startBackPos to the moving orbit point over
            // _flyBackTime. Forward -1 snaps its rotation while forward 1 eases into it, and the
            // mode ends once the timer reaches _flyBackTime.
            _curTime += Time.deltaTime;
            SetBlateAngle(false);
            if (_forward == -1)
                _subSkill.Fx.transform.rotation = _fxRot;
            else
                _subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);

            _subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
            if (_curTime >= _flyBackTime)
            {
                _hasFlyBack = false;
                _curTime = 0;
            }
        }
        else
        {
            // Plain orbit: for forward -1 the first child's local yaw is forced to 90 before the
            // pose is applied.
            if(_forward == -1)
            {
                var euler = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
                euler.y = 90;
                _subSkill.Fx.transform.GetChild(0).localEulerAngles = euler;
            }
            _subSkill.Fx.transform.rotation = _fxRot;
            _subSkill.Fx.transform.position = _calculatePos;
        }
    }

	/// <summary>
	/// Turning on points the effect level and away from the owner's effect anchor. Turning off only
	/// counts when it was on: fire power drops to 0, IsBigger is raised, and the return starts from
	/// the current position.
	/// </summary>
	public void Fly(bool activeFly)
    {
        SetBlateAngle(true);
        if (activeFly)
        {
            Vector3 toto = (_subSkill.Fx.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
            toto.y = 0;
            _subSkill.Fx.transform.rotation = Quaternion.LookRotation(toto);
            _hasFlyBack = false;
        }
        else if(_activeFly)
        {
            _firePower = 0;
            _isBiggeer = true;
            _hasFlyBack = true;
            _startBackPos = _subSkill.Fx.transform.position;
        }

        _activeFly = activeFly;
        _curTime = 0;
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.release<bool>((ushort)SectionEnum.NormalKnightTime, Fly);
        _subSkill.Notify.release((ushort)SectionEnum.ResetPos, ResetPosition);
        _subSkill.Notify.release<float>((ushort)SectionEnum.SetFirePower, SetFirePower);
    }

}
