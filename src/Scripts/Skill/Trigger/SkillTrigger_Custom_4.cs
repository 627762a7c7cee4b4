/*
 * Drives an orbiting blade that lengthens while launched. Calcute advances the orbit angle more
 * slowly while active, and Action places the effect there every frame. While active, Action also
 * stretches the BoxCollider and scales the Root over _changeMaxTime. Fly with false restores the
 * short collider and scale. End does the same before releasing the two handlers the constructor
 * added.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayAround_Longer : SkillTrigger_PlayAround
{
    private bool _activeFly;
    private float _longDis;
    private float _maxLongDis = 6f;
    private float _changeTime;
    private float _changeMaxTime = 0.5f;
    private BoxCollider _collider;
    private GameObject _longerFx;

	public SkillTrigger_PlayAround_Longer(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip,float angleOffset = -20, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip,angleOffset, hide) 
	{
        _subSkill.Notify.add<bool>((ushort)SectionEnum.NormalKnightTime, Fly);
        _subSkill.Notify.add((ushort)SectionEnum.ResetPos, ResetPosition);
	}

    public override void Start()
    {
        base.Start();
        _longerFx = _subSkill.Fx.GetComponent<SkillCollider>().Root;
        _collider = _subSkill.Fx.GetComponent<BoxCollider>();
        if(_hide)
        {
            _subSkill.Fx.SetActive(false);
        }
        SetBlateAngle(false);
    }

    protected override void Calcute()
    {
        // Example: forward -1, RunningSpeed 100 and a 0.02 s frame move the angle by -2 degrees
        // when idle and by -1.3 when active.
        _startAngle += _forward * (_activeFly ? 0.65f : 1) * RunningSpeed * Time.deltaTime;
        _fxRot = Quaternion.Euler(0, _startAngle + _angleOffset * _forward, 0);
        _calculateRot = Quaternion.Euler(0, _startAngle, 0);
        // The offset points left for forward 1 and right otherwise, scaled by _radius * (1 +
        // _radiusAdd). Bips other than Top and Hand leave _calculatePos unchanged.
        if (_bip == BodyBips.Top)
            _calculatePos = _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position + _calculateRot * ((_forward == 1) ? Vector3.left : Vector3.right) * _radius * (1 + _radiusAdd);
        else if (_bip == BodyBips.Hand)
        {
            _calculatePos = _subSkill.Ctrl.modelEntity.Hand.position + Vector3.up * 0.5f + _calculateRot * ((_forward == 1) ? Vector3.left : Vector3.right) * _radius * (1 + _radiusAdd);
        }
    }

    public override void Action()
    {
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
            return;
        SetVelocity();
        // Extension time shrinks with KnifeSpeed_1 and is floored at 0.5 * 0.3 = 0.15 s.
        _changeMaxTime = 0.5f * Mathf.Max(0.3f, 1 - _subSkill.Ctrl.TotalAddition.Add.KnifeSpeed_1);
        Calcute();
        if (_activeFly)
        {
            _changeTime += Time.deltaTime;
            // Length grows from 2.5 to 8.5, along z for forward 1 and along x otherwise. The
            // center moves by half the growth, so the near end stays at -1.25; halfway the size is
            // 5.5 and the center 1.5. Mathf.Lerp clamps, so after _changeMaxTime the blade stays
            // at full length.
            if (_forward == 1)
            {
                _collider.size = new Vector3(1.5f, 4.38f, Mathf.Lerp(2.5f, 8.5f, _changeTime / _changeMaxTime));
                _collider.center = new Vector3(0, 0, (_collider.size.z - 2.5f) * 0.5f);
            }
            else
            {
                _collider.size = new Vector3(Mathf.Lerp(2.5f, 8.5f, _changeTime / _changeMaxTime), 4.38f, 1.5f);
                _collider.center = new Vector3((_collider.size.x - 2.5f) * 0.5f, 0, 0);
            }
            _longerFx.transform.localScale = new Vector3(1f, Mathf.Lerp(1,4.8f,_changeTime / _changeMaxTime),1f);
        }
        _subSkill.Fx.transform.position =  _calculatePos;
        _subSkill.Fx.transform.rotation = _fxRot;
    }

    /// <summary>
    /// isFly is ignored: forward 1 always gets a child yaw of -20, and any other direction gets 90.
    /// </summary>
    protected override void SetBlateAngle(bool isFly)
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

	public void Fly(bool activeFly)
    {
        SetBlateAngle(false);
        if (activeFly)
        {
            SetBlateAngle(true);
        }
        else if(_activeFly)
        {
            // Switching off after being on rewinds the extension timer and restores the short
            // collider and unit scale, so the next launch grows from the start.
            _changeTime = 0;
            _collider.size = new Vector3(2.5f, 4.38f, 1.5f);
            _collider.center = new Vector3(0, 0, 0 );
            _longerFx.transform.localScale = new Vector3(1,1,1);
        }

        _activeFly = activeFly;
    }

    public override void End()
    {
        base.End();
        _collider.size = new Vector3(2.5f, 4.38f, 1.5f);
        _collider.center = Vector3.zero;
        _longerFx.transform.localScale = Vector3.one;
        _subSkill.Notify.release<bool>((ushort)SectionEnum.NormalKnightTime, Fly);
        _subSkill.Notify.release((ushort)SectionEnum.ResetPos, ResetPosition);
    }
}
