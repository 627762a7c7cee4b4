/*
 * Turns an orbiting effect into a gun that shoots while launched. Switching Fly on slows
 * _defaultRunningSpeed to 70% of the rune skill's Speed. Switching it off restores the full speed
 * and begins a return. While launched, each Action fires once Time.time reaches _nextUseTime and
 * then sets a new shot time. Nothing moves outside MissionStart or while the SubSkillAround is
 * paused.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayAround_Gun : SkillTrigger_PlayAround_Fly
{
    private float _nextUseTime;
    private Vector2 _randomCd = new Vector2(0.25f,0.5f);
    /// <summary>
    /// Rune skill data looked up once by the main skill id; its Speed feeds _defaultRunningSpeed in
    /// Fly.
    /// </summary>
    private RuneSkillData _dt;
    private float _stopTime = 0.3f;
	public SkillTrigger_PlayAround_Gun(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip = BodyBips.None, float angleOffset = -20, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{
        _dt = SkillTrigger.ParseSkillTxt.Instance.GetRuneSkillData(SubSkill.MainSkillId);
        _subSkill.Notify.add<bool>((ushort)SectionEnum.NormalKnightTime, Fly);
        _subSkill.Notify.add((ushort)SectionEnum.ResetPos, ResetPosition);
	}

    public override void Start()
    {
        base.Start();
        if (_hide)
        {
            _subSkill.Fx.SetActive(false);
        }
    }
    /// <summary>
    /// Fires from the SkillCollider Root: its world position and angles become the start pose, and
    /// the Root becomes the parent. The owner then broadcasts CreateRuneSkill at enemies with a
    /// fixed skill id. The next shot time comes from RandomTool.Range over _randomCd; at Time.time
    /// 10 with a draw of 0.4, the next shot waits until 10.4.
    /// </summary>
    private void Attack()
    {
        var skillData = new SkillTarget_Gun();
        skillData.StartPos = _subSkill.Fx.GetComponent<SkillCollider>().Root.transform.position;
        skillData.StartEuler = _subSkill.Fx.GetComponent<SkillCollider>().Root.transform.eulerAngles;
        skillData.RelativeEuler = true;
        skillData.TargetId = "0";
        skillData.TargetType = SkillTargetEnum.Enemy;
        skillData.FxParent = _subSkill.Fx.GetComponent<SkillCollider>().Root.transform;
        _subSkill.Ctrl.Notify.broadcast<string, SkillTarget,int>((ushort)PlayerSection.CreateRuneSkill, "20000066", skillData,1);
        _nextUseTime = Time.time + RandomTool.Range(_randomCd.x, _randomCd.y);
    }

    public override void Action()
    {
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart || (_subSkill as SubSkillAround).Pause)
            return;
        SetVelocity();
        Calcute();
        if (!_hasFlyBack && _activeFly)
        {
            SetBlateAngle(true);
            if (Time.time >= _nextUseTime)
            {
                Attack();
                _stopTime = Time.time + 0.3f;
            }
            // Forward 1 faces opposite the orbit angle, _startAngle - 180, instead of using
            // _fxRot.
            if (_forward == 1)
            {
                _subSkill.Fx.transform.rotation = Quaternion.Euler(0, (_startAngle - 180 )* _forward, 0);
            }
            else
            {
                _subSkill.Fx.transform.rotation = _fxRot;
            }
            _subSkill.Fx.transform.position = _calculatePos;
        }
        else if (_hasFlyBack)
        {
            _curTime += Time.deltaTime;
            // For the first fifth of the return the gun faces the owner's effect anchor, then
            // eases toward _fxRot. Position still snaps to the orbit point each frame.
            if (_curTime / _flyBackTime <= 0.2f)
            {
                _subSkill.Fx.transform.rotation = Quaternion.LookRotation(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position - _subSkill.Fx.transform.position);
            }
            else
            {
                SetBlateAngle(false);
                if (_forward == -1)
                    _subSkill.Fx.transform.rotation = _fxRot;
                else
                    _subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
            }
            if (_curTime >= _flyBackTime)
            {
                _hasFlyBack = false;
                _curTime = 0;
            }
            _subSkill.Fx.transform.position = _calculatePos;
        }
        else
        {
            SetBlateAngle(false);
            _subSkill.Fx.transform.rotation = _fxRot;
            _subSkill.Fx.transform.position = _calculatePos;
        }
    }

	public override void Fly(bool activeFly)
    {
        // The first shot is scheduled only on an off-to-on change, so repeated on calls do not
        // push it back.
        if(!_activeFly && activeFly)
        {
            _nextUseTime = Time.time + RandomTool.Range(_randomCd.x,_randomCd.y);
        }
        if (activeFly)
        {
            _defaultRunningSpeed = 0.7f * _dt.Speed;
            Vector3 toto = (_subSkill.Fx.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
            toto.y = 0;
            _subSkill.Fx.transform.rotation = Quaternion.LookRotation(toto);
            _hasFlyBack = false;
        }
        else if(_activeFly)
        {
            _defaultRunningSpeed = _dt.Speed;
            _hasFlyBack = true;
            _startBackPos = _subSkill.Fx.transform.position;
            // _speed is reset from a fresh rune skill lookup when a launch is recalled.
            _speed = SkillTrigger.ParseSkillTxt.Instance.GetRuneSkillData(SubSkill.MainSkillId).Speed;
        }

        _activeFly = activeFly;
        _curTime = 0;
    }

    /// <summary>
    /// Sets the first child's local yaw: -20 only when not flying with forward 1, and 90 in every
    /// other case.
    /// </summary>
    protected override void SetBlateAngle(bool isFly)
    {
        if (isFly)
        {
            if (_forward == 1)
            {
                var euler = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
                euler.y = 90;
                _subSkill.Fx.transform.GetChild(0).localEulerAngles = euler;
            }
            else
            {
                var euler = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
                euler.y = 90;
                _subSkill.Fx.transform.GetChild(0).localEulerAngles = euler;
            }
        }
        else
        {
            if (_forward == 1)
            {
                var euler = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
                euler.y = -20;
                _subSkill.Fx.transform.GetChild(0).localEulerAngles = euler;
            }
            else
            {
                var euler = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
                euler.y = 90;
                _subSkill.Fx.transform.GetChild(0).localEulerAngles = euler;
            }
        }
    }
}
