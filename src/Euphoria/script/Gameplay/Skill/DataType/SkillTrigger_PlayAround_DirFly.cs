/*
 * Lets the player steer the effect with the joystick, then returns it to orbit around the last
 * aimed point. While flying, Action raycasts from the main camera through the joystick thumb's
 * screen position about every 0.0333 s and eases the effect toward the hit. When flying stops, the
 * overridden Calcute keeps the effect circling the saved _clickPoint. Fly is subscribed to
 * Skill_DirFly in the constructor and released in End.
 */
using UnityEngine;

public class SkillTrigger_PlayAround_DirFly : SkillTrigger_PlayAround
{
    private bool _activeFly;
    private bool _hasFlyBack;

    private float _flyBackTime = 1.0f;

    private float _curTime;
    private float lerpValue;
    private float _lerpSpeed = 5f;
    private float _offset;
    private Vector3 _point;
    private Vector3 _clickPoint;
    public SkillTrigger_PlayAround_DirFly(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed,
        float radius, float startAngle, int forward = 1, BodyBips bodyBip = BodyBips.None, float angleOffset = OutsideAngle, bool hide = true) : base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
    {
        _subSkill.Notify.add<bool>(BEnum.GameEvent.Skill_DirFly, Fly);
        // A per-instance random offset, added to the aim point along the effect's right and
        // forward axes.
        _offset = RandomTool.Range(-3f, 3f);
    }

    public override void Start()
    {
        base.Start();
        if (_hide)
        {
            _subSkill.Fx.SetActive(false);
        }
    }

    protected override void Calcute()
    {
        // Unlike the base orbit, the angle advances at Speed rather than RunningSpeed, the centre
        // is _clickPoint and the height comes from the FX parent.
        _startAngle += _forward * Speed * UnityEngine.Time.deltaTime;
        _fxRot = Quaternion.Euler(0, _startAngle + _angleOffset * _forward, 0);
        _calculateRot = Quaternion.Euler(0, _startAngle, 0);
        _calculatePos = _clickPoint + _calculateRot * (_forward == 1 ? Vector3.left : Vector3.right) * _radius * (1 + _radiusAdd);
        _calculatePos.y = _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position.y;
    }

    public override void Action()
    {
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
        {
            return;
        }

        SetVelocity();
        _curTime += Time.deltaTime;

        if (!_hasFlyBack && _activeFly)
        {
            _point = _subSkill.Fx.transform.position;
            Quaternion rot = _subSkill.Fx.transform.rotation;
            // _curTime keeps the remainder after 0.0333 is subtracted, so the aim is resampled at
            // most once per frame. Between samples, _point and rot equal the current transform and
            // leave it unchanged.
            if (_curTime >= 0.0333f)
            {
                _curTime -= 0.0333f;
                //摇杆
                RaycastHit hit;
                if (Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(PlayerCtrl.LocalPlayerInstance.JoyStick.thumbTransform.position), out hit,
                    999f, 262144))
                {
                    //全局保存触点
                    _clickPoint = hit.point;
                    _point = _clickPoint;
                    _point.y = _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position.y;
                    _point = _point + _subSkill.Fx.transform.right * _offset + _subSkill.Fx.transform.forward * _offset;
                    rot = Quaternion.LookRotation(_point - _subSkill.Fx.transform.position);
                }
            }
            // Each frame closes 40% of the remaining gap in rotation and position; a 10-unit gap
            // becomes 6, then 3.6.
            _lerpSpeed = 0.4f;
            lerpValue = 0.4f;
            _subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, rot, lerpValue);
            _subSkill.Fx.transform.position = Vector3.Lerp(_subSkill.Fx.transform.position, _point, _lerpSpeed);
        }
        else if (_hasFlyBack)
        {
            // Returning orbits the last _clickPoint, while the idle branch reuses the last
            // computed pose without advancing it.
            Calcute();
            _subSkill.Fx.transform.rotation = _fxRot;
            _subSkill.Fx.transform.position = _calculatePos;
        }
        else
        {
            _subSkill.Fx.transform.rotation = _fxRot;
            _subSkill.Fx.transform.position = _calculatePos;
        }
    }

    public void Fly(bool activeFly)
    {
        // The argument is inverted first, so an event value of false starts flying and true ends
        // it. Ending sets _hasFlyBack only if the effect was flying.
        activeFly = !activeFly;
        if (activeFly)
        {
            _hasFlyBack = false;
        }
        else if (_activeFly)
        {
            _hasFlyBack = true;
        }
        _activeFly = activeFly;
        _curTime = 0;
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.release<bool>(BEnum.GameEvent.Skill_DirFly, Fly);
    }
}
