/*
 * Each class here drives one skill effect object (Fx) around its owner, choosing once per Action
 * call whether the Fx rests at the pose the base class computes, flies away, or returns to that
 * pose. Notification 129 carries a bool into Fly, which starts or ends a flight, and notification
 * 130 calls ResetPosition; the constructors register these handlers and End releases them. Action
 * moves nothing unless the game mode state is MissionStart. The classes differ in how a flight
 * behaves: it can bounce off screen edges and raycast hits, re-aim at the nearest enemy, spin
 * back, follow a curve to a target, or jump across the screen.
 */
using UnityEngine;

/// <summary>
/// When Fly(true) arrives, the Fx flies straight and bounces off the screen edges and raycast hits.
/// When Fly(false) arrives, it spends a timed 0.15 s returning to _calculatePos.
/// </summary>
public class SkillTrigger_PlayAround_Fly : SkillTrigger_PlayAround
{
	/// <summary>
	/// Holds the last Fly argument. Together with _hasFlyBack it picks Action's branch: flying
	/// (active and not returning), returning, or resting.
	/// </summary>
	protected bool _activeFly;

	protected bool _hasFlyBack;

	/// <summary>
	/// This timer has two uses. NormalFly uses it to count out steps for the raycast checks. During
	/// a return it holds the elapsed return time. Fly resets it to 0.
	/// </summary>
	protected float _curTime;

	/// <summary>
	/// Sets the return length. The fraction _curTime/_flyBackTime reaches 1 after 0.15 s, for
	/// example after three frames of 0.05 s.
	/// </summary>
	protected float _flyBackTime = 0.15f;

	public SkillTrigger_PlayAround_Fly(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward = 1, BodyBips bodyBip = BodyBips.None, float angleOffset = -20f, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{
		// End releases these same ids and delegates, so the two lists must stay matched.
		_subSkill.Notify.add<bool>(129, Fly);
		_subSkill.Notify.add(130, ResetPosition);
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
	/// Moves the Fx forward at Speed*0.1 units per second; with Speed 50 that is 5 units/s. It
	/// mirrors the heading when a point 1.25 units ahead leaves the screen. About every 1/30 s it
	/// also raycasts 1.25 units ahead with layer mask 66560 and reflects off any surface hit.
	/// </summary>
	protected virtual void NormalFly()
	{
		_subSkill.Fx.transform.position += _subSkill.Fx.transform.forward * Speed * 0.1f * Time.deltaTime;
		// Testing a point ahead of the Fx, not the Fx itself, turns it before its centre reaches
		// the screen edge.
		Vector3 vector = Camera.main.WorldToScreenPoint(_subSkill.Fx.transform.position + _subSkill.Fx.transform.forward * 1.25f);
		if (vector.x < 0f || vector.x > (float)Screen.width)
		{
			// At the left or right edge, the heading is reflected across the camera's right axis.
			// y is zeroed so the flight stays in the horizontal plane. When both tests fail, the x
			// test wins.
			Vector3 vector2 = Vector3.Reflect(_subSkill.Fx.transform.forward, Camera.main.transform.TransformDirection(Vector3.right));
			vector2.y = 0f;
			_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector2);
		}
		else if (vector.y < 0f || vector.y > (float)Screen.height)
		{
			// At the top or bottom edge, the component along the camera's up axis is flipped
			// instead, and the heading is then flattened again.
			Vector3 vector3 = Vector3.Reflect(_subSkill.Fx.transform.forward, Camera.main.transform.TransformDirection(Vector3.up));
			vector3.y = 0f;
			_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector3);
		}
		// The check runs at most once per 0.03333 s step. Subtracting the step instead of zeroing
		// keeps the leftover time. For example, a frame of 0.05 s gives one check and leaves
		// 0.01667 s.
		if (_curTime >= 0.03333f)
		{
			_curTime -= 0.03333f;
			if (Physics.Raycast(new Ray(_subSkill.Fx.transform.position, _subSkill.Fx.transform.forward), out var hitInfo, 1.25f, 66560))
			{
				// The incoming direction runs from the Fx to the hit point and is mirrored about
				// the surface normal.
				Vector3 vector4 = Vector3.Reflect((hitInfo.point - _subSkill.Fx.transform.position).normalized, hitInfo.normal);
				vector4.y = 0f;
				_subSkill.Fx.transform.transform.rotation = Quaternion.LookRotation(vector4);
			}
		}
	}

	public override void Action()
	{
		// While the mode is not MissionStart or the sub-skill is paused, nothing moves and
		// _curTime does not advance, so every timer freezes.
		if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart || (_subSkill as SubSkillAround).Pause)
		{
			return;
		}
		// These run in every branch, so _calculatePos and _fxRot stay current during flight. A
		// return therefore heads for the latest pose.
		SetVelocity();
		Calcute();
		_curTime += Time.deltaTime;
		if (!_hasFlyBack && _activeFly)
		{
			NormalFly();
			return;
		}
		if (_hasFlyBack)
		{
			// For the first 20% of the return (0.03 s of 0.15) the Fx faces Transform_FXParent.
			// After that it turns toward _fxRot.
			if (_curTime / _flyBackTime <= 0.2f)
			{
				_subSkill.Fx.transform.rotation = Quaternion.LookRotation(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position - _subSkill.Fx.transform.position);
			}
			else
			{
				SetBlateAngle(isFly: false);
				if (_forward == -1)
				{
					_subSkill.Fx.transform.rotation = _fxRot;
				}
				else
				{
					// This lerps from the current rotation each frame with a growing t, so it
					// converges faster than a linear blend. Quaternion.Lerp clamps t, so once t is
					// 1 or more the rotation equals _fxRot.
					_subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
				}
			}
			// Blends from the position frozen at the start of the return to the current
			// _calculatePos. Vector3.Lerp clamps t, so the last frame lands exactly on target even
			// when _curTime overshoots.
			_subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
			if (_curTime >= _flyBackTime)
			{
				// The return is over. _activeFly is already false, so later frames take the
				// resting branch.
				_hasFlyBack = false;
				_curTime = 0f;
			}
		}
		else
		{
			// Resting: the Fx is pinned to the pose computed this frame.
			SetBlateAngle(isFly: false);
			_subSkill.Fx.transform.rotation = _fxRot;
			_subSkill.Fx.transform.position = _calculatePos;
		}
	}

	/// <summary>
	/// Handles notification 129. true aims the Fx outward along the line from Transform_FXParent
	/// through the Fx, flattened to y = 0. false during a flight starts a return and reloads
	/// _speed. Both cases reset _curTime.
	/// </summary>
	public virtual void Fly(bool activeFly)
	{
		SetBlateAngle(isFly: true);
		if (activeFly)
		{
			Vector3 vector = (_subSkill.Fx.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
			vector.y = 0f;
			// Raycasts from Transform_FXParent toward the Fx with layer mask 65536. The ray is as
			// long as their distance plus 0.5. If it hits, the launch direction is reflected off
			// that surface's normal.
			if (Physics.Raycast(new Ray(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position, vector), out var hitInfo, (_subSkill.Fx.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).magnitude + 0.5f, 65536))
			{
				vector = Vector3.Reflect(vector, hitInfo.normal);
			}
			_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector);
			_hasFlyBack = false;
		}
		else if (_activeFly)
		{
			_hasFlyBack = true;
			_startBackPos = _subSkill.Fx.transform.position;
			// The return takes its speed from the rune skill data for SubSkill.MainSkillId.
			_speed = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.GetRuneSkillData(SubSkill.MainSkillId).Speed;
		}
		// This is assigned after the branches, so the else-if test above sees the previous state.
		_activeFly = activeFly;
		_curTime = 0f;
	}

	public override void End()
	{
		base.End();
		_subSkill.Notify.release<bool>(129, Fly);
		_subSkill.Notify.release(130, ResetPosition);
	}
}
/// <summary>
/// Fires the Fx at the nearest enemy. Whenever it would leave the screen or hits something within
/// 1.25 units, StartFire puts it back at _calculatePos and aims it again, so it keeps shooting out
/// while active.
/// </summary>
public class SkillTrigger_PlayAround_FlyBullet : SkillTrigger_PlayAround
{
	private bool _activeFly;

	private bool _hasFlyBack;

	private float _curTime;

	private float _delayFlyTime;

	private float _time;

	private float _flyForwarTime = 999f;

	private float _flyBackTime = 0.1f;

	public SkillTrigger_PlayAround_FlyBullet(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip, float angleOffset = -20f, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{
		_subSkill.Notify.add<bool>(129, Fly);
		_subSkill.Notify.add(130, ResetPosition);
		// Each item waits Index*0.1 s before moving; index 3 waits 0.3 s. StartFire resets _time,
		// so this delay repeats after every refire.
		_delayFlyTime = (float)(_subSkill as SubSkillAround).Index * 0.1f;
	}

	public override void Start()
	{
		base.Start();
		if (_hide)
		{
			_subSkill.Fx.SetActive(false);
		}
	}

	public override void Action()
	{
		if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
		{
			return;
		}
		SetVelocity();
		Calcute();
		if (!_hasFlyBack && _activeFly)
		{
			_time += Time.deltaTime;
			if (!(_time < _delayFlyTime))
			{
				_subSkill.Fx.transform.position += _subSkill.Fx.transform.forward * Speed * 0.1f * Time.deltaTime;
				Vector3 vector = Camera.main.WorldToScreenPoint(_subSkill.Fx.transform.position + _subSkill.Fx.transform.forward * 1.25f);
				if (vector.x < 0f || vector.x > (float)Screen.width)
				{
					// Unlike the bouncing variant, leaving the screen or hitting something
					// restarts the shot from the home pose.
					StartFire();
				}
				else if (vector.y < 0f || vector.y > (float)Screen.height)
				{
					StartFire();
				}
				else if (Physics.Raycast(new Ray(_subSkill.Fx.transform.position, _subSkill.Fx.transform.forward), out var _, 1.25f, 66560))
				{
					StartFire();
				}
			}
			return;
		}
		if (_hasFlyBack)
		{
			_curTime += Time.deltaTime;
			// Each frame the Fx is first pointed at Transform_FXParent. The blend below then
			// starts from that rotation, giving Lerp(face owner, _fxRot, t).
			_subSkill.Fx.transform.rotation = Quaternion.LookRotation(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position - _subSkill.Fx.transform.position);
			SetBlateAngle(isFly: false);
			if (_forward == -1)
			{
				_subSkill.Fx.transform.rotation = _fxRot;
			}
			else
			{
				_subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
			}
			_subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
			if (_curTime >= _flyBackTime)
			{
				_hasFlyBack = false;
				// StartFire runs once when the return completes.
				StartFire();
				_curTime = 0f;
			}
		}
		else
		{
			SetBlateAngle(isFly: false);
			_subSkill.Fx.transform.rotation = _fxRot;
			_subSkill.Fx.transform.position = _calculatePos;
		}
	}

	public void Fly(bool activeFly)
	{
		SetBlateAngle(isFly: true);
		if (activeFly)
		{
			StartFire();
			_hasFlyBack = false;
		}
		else if (_activeFly)
		{
			_hasFlyBack = true;
			_startBackPos = _subSkill.Fx.transform.position;
		}
		_activeFly = activeFly;
		_curTime = 0f;
	}

	/// <summary>
	/// When _forward is -1, first clears the first child's local yaw. Then it aims from the owner's
	/// FXParent toward the nearest enemy, with y flattened. It moves the Fx to _calculatePos and
	/// restarts the delay timer.
	/// </summary>
	private void StartFire()
	{
		if (_forward == -1)
		{
			Vector3 localEulerAngles = _subSkill.Fx.transform.GetChild(0).localEulerAngles;
			localEulerAngles.y = 0f;
			_subSkill.Fx.transform.GetChild(0).localEulerAngles = localEulerAngles;
		}
		// A null result means no enemy was found. That case falls back to the owner's own
		// rotation.
		CharacterBaseCtrl skillTarget_MinDis = SkillTools.GetSkillTarget_MinDis(_subSkill.Ctrl, SkillTargetEnum.Enemy, true, 200f, false);
		if (skillTarget_MinDis != null)
		{
			Vector3 vector = (skillTarget_MinDis.modelEntity.Transform_FXParent.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
			vector.y = 0f;
			_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector);
		}
		else
		{
			// With no target, the shot leaves along the owner's facing.
			_subSkill.Fx.transform.rotation = _subSkill.Ctrl.SelfTrans.rotation;
		}
		_subSkill.Fx.transform.position = _calculatePos;
		_time = 0f;
	}

	public override void End()
	{
		base.End();
		_subSkill.Notify.release<bool>(129, Fly);
		_subSkill.Notify.release(130, ResetPosition);
	}
}
/// <summary>
/// Like the streaming bullet, but leaving the screen or a raycast hit starts a spinning 0.4 s glide
/// back to _calculatePos. After the glide it re-aims and flies again. Items are staggered by
/// Index*0.3 s.
/// </summary>
public class SkillTrigger_PlayAround_FlyBullet_TurnBack : SkillTrigger_PlayAround
{
	private bool _activeFly;

	private bool _hasFlyBack;

	private float _curTime;

	private float _delayFlyTime;

	private float _time;

	private float _flyBackTime = 0.4f;

	public SkillTrigger_PlayAround_FlyBullet_TurnBack(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward = 1, BodyBips bodyBip = BodyBips.None, float angleOffset = -20f, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{
		_subSkill.Notify.add<bool>(129, Fly);
		_subSkill.Notify.add(130, ResetPosition);
		// Index 2 waits 0.6 s after each StartFire before it moves.
		_delayFlyTime = (float)(_subSkill as SubSkillAround).Index * 0.3f;
	}

	public override void Start()
	{
		base.Start();
		if (_hide)
		{
			_subSkill.Fx.SetActive(false);
		}
	}

	public override void Action()
	{
		if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
		{
			return;
		}
		SetVelocity();
		Calcute();
		if (!_hasFlyBack && _activeFly)
		{
			_time += Time.deltaTime;
			if (!(_time < _delayFlyTime))
			{
				_subSkill.Fx.transform.position += _subSkill.Fx.transform.forward * Speed * 0.1f * Time.deltaTime;
				Vector3 vector = Camera.main.WorldToScreenPoint(_subSkill.Fx.transform.position + _subSkill.Fx.transform.forward * 1.25f);
				if (vector.x < 0f || vector.x > (float)Screen.width)
				{
					// This freezes the start point of the glide. _activeFly stays true, so the
					// flight resumes once the glide ends.
					_hasFlyBack = true;
					_startBackPos = _subSkill.Fx.transform.position;
				}
				else if (vector.y < 0f || vector.y > (float)Screen.height)
				{
					_hasFlyBack = true;
					_startBackPos = _subSkill.Fx.transform.position;
				}
				else if (Physics.Raycast(new Ray(_subSkill.Fx.transform.position, _subSkill.Fx.transform.forward), out var _, 1.25f, 66560))
				{
					_hasFlyBack = true;
					_startBackPos = _subSkill.Fx.transform.position;
				}
			}
			return;
		}
		if (_hasFlyBack)
		{
			_curTime += Time.deltaTime;
			// While the glide runs, the Fx spins. The else branch runs only on the frame when
			// _curTime reaches 0.4, and there t is at least 1, so the rotation snaps to _fxRot.
			if (_curTime < _flyBackTime)
			{
				// 2160 degrees per second over 0.4 s is 864 degrees, or 2.4 turns.
				_subSkill.Fx.transform.Rotate(Vector3.up, 2160f * Time.deltaTime);
			}
			else
			{
				SetBlateAngle(isFly: false);
				if (_forward == -1)
				{
					_subSkill.Fx.transform.rotation = _fxRot;
				}
				else
				{
					_subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
				}
			}
			_subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
			if (_curTime >= _flyBackTime)
			{
				_hasFlyBack = false;
				// This StartFire only re-aims and resets _time. The Fx is already at _calculatePos
				// because the lerp has finished.
				StartFire();
				_curTime = 0f;
			}
		}
		else
		{
			SetBlateAngle(isFly: false);
			_subSkill.Fx.transform.rotation = _fxRot;
			_subSkill.Fx.transform.position = _calculatePos;
		}
	}

	public void Fly(bool activeFly)
	{
		SetBlateAngle(isFly: true);
		if (activeFly)
		{
			StartFire();
			_hasFlyBack = false;
		}
		else if (_activeFly)
		{
			_hasFlyBack = true;
			_startBackPos = _subSkill.Fx.transform.position;
		}
		_activeFly = activeFly;
		_curTime = 0f;
	}

	private void StartFire()
	{
		// Needed because the glide branch has just called SetBlateAngle with false.
		SetBlateAngle(isFly: true);
		CharacterBaseCtrl skillTarget_MinDis = SkillTools.GetSkillTarget_MinDis(_subSkill.Ctrl, SkillTargetEnum.Enemy, true, 200f, false);
		if (skillTarget_MinDis != null)
		{
			Vector3 vector = (skillTarget_MinDis.modelEntity.Transform_FXParent.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
			vector.y = 0f;
			_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector);
		}
		else
		{
			_subSkill.Fx.transform.rotation = _subSkill.Ctrl.SelfTrans.rotation;
		}
		_time = 0f;
	}

	public override void End()
	{
		base.End();
		_subSkill.Notify.release<bool>(129, Fly);
		_subSkill.Notify.release(130, ResetPosition);
	}
}
/// <summary>
/// Fly(true) picks the nearest enemy and hands the Fx to a FlyAction_BladesFollowCurve. The flight
/// ends when FlyUpdate returns 0, and the Fx then eases back to _calculatePos and sets FlyIdle.
/// Notification 132 calls Fire directly.
/// </summary>
public class SkillTrigger_PlayAround_FlyBulletAimTarget : SkillTrigger_PlayAround
{
	private bool _activeFly;

	private bool _hasFlyBack;

	private float _curTime;

	private CharacterBaseCtrl _target;

	private FlyAction_BladesFollowCurve _flyAction;

	private float _flyForwarTime = 999f;

	private float _flyBackTime = 0.3f;

	public SkillTrigger_PlayAround_FlyBulletAimTarget(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip, float angleOffset = -20f, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{
		_subSkill.Notify.add<bool>(129, Fly);
		_subSkill.Notify.add(130, ResetPosition);
		// This third handler also has a matching release in End.
		_subSkill.Notify.add(132, Fire);
	}

	public override void Start()
	{
		base.Start();
		// Fire and Action both use _flyAction, so Start must run before notification 129 or 132
		// arrives.
		_flyAction = new FlyAction_BladesFollowCurve();
		if (_hide)
		{
			_subSkill.Fx.SetActive(false);
		}
	}

	public override void Action()
	{
		if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
		{
			return;
		}
		SetVelocity();
		Calcute();
		if (!_hasFlyBack && _activeFly)
		{
			// While FlyIdle is set, the curve is not advanced even if a flight is active. Only a
			// return value of exactly 0 ends the flight.
			if (!(_subSkill as SubSkillAround_Bullet).FlyIdle && _flyAction.FlyUpdate(_subSkill.Fx) == 0f)
			{
				_activeFly = false;
			}
		}
		else
		{
			if (_hasFlyBack)
			{
				_curTime += Time.deltaTime;
				if (_curTime / _flyBackTime <= 0.2f)
				{
					// For the first 20% of the 0.3 s return (0.06 s) the Fx faces the owner.
					_subSkill.Fx.transform.rotation = Quaternion.LookRotation(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position - _subSkill.Fx.transform.position);
				}
				else
				{
					SetBlateAngle(isFly: false);
					if (_forward == -1)
					{
						_subSkill.Fx.transform.rotation = _fxRot;
					}
					else
					{
						_subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
					}
				}
				_subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
				if (_curTime >= _flyBackTime)
				{
					_hasFlyBack = false;
					_curTime = 0f;
					// Unlike the other returns, this one also clears _activeFly.
					_activeFly = false;
				}
				return;
			}
			// Settling branch: _curTime keeps counting, and the Fx lerps from where it is now
			// toward _calculatePos with t=_curTime/0.3. Because the start point moves each frame,
			// the Fx eases in. From 0.3 s onward, t is clamped to 1 and the Fx lands exactly.
			_curTime += Time.deltaTime;
			SetBlateAngle(isFly: false);
			_subSkill.Fx.transform.rotation = _fxRot;
			_subSkill.Fx.transform.position = Vector3.Lerp(_subSkill.Fx.transform.position, _calculatePos, _curTime / 0.3f);
			// Within 0.3 units of home, the bullet is marked idle and ready for the next Fire.
			if (Vector3.Distance(_subSkill.Fx.transform.position, _calculatePos) < 0.3f)
			{
				(_subSkill as SubSkillAround_Bullet).FlyIdle = true;
			}
		}
	}

	public void Fly(bool activeFly)
	{
		if (activeFly)
		{
			Fire();
			_hasFlyBack = false;
		}
		else if (_activeFly)
		{
			_curTime = 0f;
			_hasFlyBack = true;
			_startBackPos = _subSkill.Fx.transform.position;
		}
		// A flight only counts as active if Fire found a target. With no enemy, Fly(true) leaves
		// the trigger in the settling branch.
		_activeFly = activeFly && _target != null;
	}

	private void Fire()
	{
		_target = SkillTools.GetSkillTarget_MinDis(_subSkill.Ctrl, SkillTargetEnum.Enemy, true, 200f, false);
		if (_target != null)
		{
			_curTime = 0f;
			SetBlateAngle(isFly: true);
			(_subSkill as SubSkillAround_Bullet).FlyIdle = false;
			// The curve gets the Fx's x offset in the owner's TranFx local space, Speed, the
			// current position and the target.
			_flyAction.Init(_subSkill.Ctrl, _subSkill.Ctrl.TranFx.InverseTransformPoint(_subSkill.Fx.transform.position).x, Speed, _subSkill.Fx.transform.position, _target);
		}
		else
		{
			// When Fire is reached via notification 132 and finds no enemy, any running flight
			// stops.
			_activeFly = false;
		}
	}

	public override void End()
	{
		base.End();
		_subSkill.Notify.release<bool>(129, Fly);
		_subSkill.Notify.release(130, ResetPosition);
		_subSkill.Notify.release(132, Fire);
	}
}
/// <summary>
/// On Fly(true), every item starts at _calculatePos facing the same enemy and flies out together,
/// bouncing off the screen edges and off raycast hits, which are checked every frame. The return
/// eases from the current position rather than from a frozen start.
/// </summary>
public class SkillTrigger_PlayAround_FlyBulletGroup : SkillTrigger_PlayAround
{
	private bool _activeFly;

	private bool _hasFlyBack;

	private float _curTime;

	private float _flyForwarTime = 999f;

	private float _flyBackTime = 0.3f;

	public SkillTrigger_PlayAround_FlyBulletGroup(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip, float angleOffset = -20f, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{
		_subSkill.Notify.add<bool>(129, Fly);
		_subSkill.Notify.add(130, ResetPosition);
	}

	public override void Start()
	{
		base.Start();
		if (_hide)
		{
			_subSkill.Fx.SetActive(false);
		}
	}

	public override void Action()
	{
		if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
		{
			return;
		}
		SetVelocity();
		// Incremented before the branch, so during a flight _curTime measures time since Fly,
		// compared against _flyForwarTime.
		_curTime += Time.deltaTime;
		Calcute();
		if (!_hasFlyBack && _activeFly)
		{
			_subSkill.Fx.transform.position += _subSkill.Fx.transform.forward * Speed * 0.1f * Time.deltaTime;
			Vector3 vector = Camera.main.WorldToScreenPoint(_subSkill.Fx.transform.position + _subSkill.Fx.transform.forward * 1.25f);
			if (vector.x < 0f || vector.x > (float)Screen.width)
			{
				Vector3 vector2 = Vector3.Reflect(_subSkill.Fx.transform.forward, Camera.main.transform.TransformDirection(Vector3.right));
				vector2.y = 0f;
				_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector2);
			}
			else if (vector.y < 0f || vector.y > (float)Screen.height)
			{
				Vector3 vector3 = Vector3.Reflect(_subSkill.Fx.transform.forward, Camera.main.transform.TransformDirection(Vector3.up));
				vector3.y = 0f;
				_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector3);
			}
			if (Physics.Raycast(new Ray(_subSkill.Fx.transform.position, _subSkill.Fx.transform.forward), out var hitInfo, 1.25f, 66560))
			{
				Vector3 vector4 = Vector3.Reflect((hitInfo.point - _subSkill.Fx.transform.position).normalized, hitInfo.normal);
				vector4.y = 0f;
				_subSkill.Fx.transform.transform.rotation = Quaternion.LookRotation(vector4);
			}
			// With _flyForwarTime at 999 s, a flight returns on its own only after 999 s.
			// Otherwise Fly(false) ends it.
			if (_curTime >= _flyForwarTime)
			{
				_hasFlyBack = true;
				_curTime = 0f;
			}
		}
		else if (_hasFlyBack)
		{
			if (_curTime / _flyBackTime <= 0.2f)
			{
				_subSkill.Fx.transform.rotation = Quaternion.LookRotation(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position - _subSkill.Fx.transform.position);
			}
			else
			{
				SetBlateAngle(isFly: false);
				if (_forward == -1)
				{
					_subSkill.Fx.transform.rotation = _fxRot;
				}
				else
				{
					_subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
				}
			}
			// The start point is the current position, so each frame closes a growing share of the
			// remaining gap.
			_subSkill.Fx.transform.position = Vector3.Lerp(_subSkill.Fx.transform.position, _calculatePos, _curTime / _flyBackTime);
			if (_curTime >= _flyBackTime)
			{
				_hasFlyBack = false;
				_curTime = 0f;
			}
		}
		else
		{
			SetBlateAngle(isFly: false);
			_subSkill.Fx.transform.rotation = _fxRot;
			_subSkill.Fx.transform.position = _calculatePos;
		}
	}

	public void Fly(bool activeFly)
	{
		SetBlateAngle(isFly: true);
		if (activeFly)
		{
			CharacterBaseCtrl skillTarget_MinDis = SkillTools.GetSkillTarget_MinDis(_subSkill.Ctrl, SkillTargetEnum.Enemy, true, 200f, false);
			if (skillTarget_MinDis != null)
			{
				Vector3 vector = (skillTarget_MinDis.modelEntity.Transform_FXParent.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
				vector.y = 0f;
				_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector);
			}
			else
			{
				_subSkill.Fx.transform.rotation = _subSkill.Ctrl.SelfTrans.rotation;
			}
			// All items launch from their computed home positions.
			_subSkill.Fx.transform.position = _calculatePos;
			_hasFlyBack = false;
		}
		else if (_activeFly)
		{
			// No start position is frozen here, since this class's return does not use one.
			_hasFlyBack = true;
		}
		_activeFly = activeFly;
		_curTime = 0f;
	}

	public override void End()
	{
		base.End();
		_subSkill.Notify.release<bool>(129, Fly);
		_subSkill.Notify.release(130, ResetPosition);
	}
}
/// <summary>
/// Flies straight until the Fx leaves the rectangle of GameModeManager's Canvas2D. It then moves
/// once to the last hit of a backward RaycastAll, one step along its heading, and carries on. The
/// return works like the group variant.
/// </summary>
public class SkillTrigger_PlayAround_FlyBulletGroup_Screen : SkillTrigger_PlayAround
{
	/// <summary>
	/// Set while the Fx is outside the canvas rectangle, so each exit triggers only one jump.
	/// </summary>
	protected bool isOutScreen;

	protected bool _activeFly;

	protected bool _hasFlyBack;

	protected float _curTime;

	protected Vector3 _screenPos;

	protected RaycastHit _hit;

	protected float _flyBackTime = 0.3f;

	public SkillTrigger_PlayAround_FlyBulletGroup_Screen(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip, float angleOffset = -20f, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
	{
		_subSkill.Notify.add<bool>(129, Fly);
		_subSkill.Notify.add(130, ResetPosition);
	}

	public override void Start()
	{
		base.Start();
		if (_hide)
		{
			_subSkill.Fx.SetActive(false);
		}
	}

	protected virtual void ScreenFly()
	{
		_subSkill.Fx.transform.position += _subSkill.Fx.transform.forward * Speed * 0.1f * Time.deltaTime;
		_screenPos = Camera.main.WorldToScreenPoint(_subSkill.Fx.transform.position);
		_screenPos.z = GameCamera.CameraNearClip;
		// Inside the rectangle the flag clears, which re-arms the jump for the next exit.
		if (RectTransformUtility.RectangleContainsScreenPoint(GameModeManager.Instance.Canvas2D.transform as RectTransform, Camera.main.WorldToScreenPoint(_subSkill.Fx.transform.position)))
		{
			isOutScreen = false;
			return;
		}
		if (!isOutScreen)
		{
			// The backward ray runs opposite the flattened heading for 999 units with layer mask
			// 2129920.
			Vector3 normalized = _subSkill.Fx.transform.forward;
			normalized.y = 0f;
			RaycastHit[] array = Physics.RaycastAll(_subSkill.Fx.transform.position, -normalized, 999f, 2129920);
			if (array.Length != 0)
			{
				// Takes the last element of the hits array, then adds one frame's forward step
				// from that point.
				_subSkill.Fx.transform.position = array[array.Length - 1].point;
				_subSkill.Fx.transform.position += _subSkill.Fx.transform.forward * Speed * 0.1f * Time.deltaTime;
			}
			// This is set even when the ray hit nothing, so no retry happens until the Fx
			// re-enters the rectangle.
			isOutScreen = true;
		}
	}

	public override void Action()
	{
		if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
		{
			return;
		}
		SetVelocity();
		_curTime += Time.deltaTime;
		Calcute();
		if (!_hasFlyBack && _activeFly)
		{
			ScreenFly();
			return;
		}
		if (_hasFlyBack)
		{
			if (_curTime / _flyBackTime <= 0.2f)
			{
				_subSkill.Fx.transform.rotation = Quaternion.LookRotation(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position - _subSkill.Fx.transform.position);
			}
			else
			{
				SetBlateAngle(isFly: false);
				if (_forward == -1)
				{
					_subSkill.Fx.transform.rotation = _fxRot;
				}
				else
				{
					_subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
				}
			}
			_subSkill.Fx.transform.position = Vector3.Lerp(_subSkill.Fx.transform.position, _calculatePos, _curTime / _flyBackTime);
			if (_curTime >= _flyBackTime)
			{
				_hasFlyBack = false;
				_curTime = 0f;
			}
		}
		else
		{
			SetBlateAngle(isFly: false);
			_subSkill.Fx.transform.rotation = _fxRot;
			_subSkill.Fx.transform.position = _calculatePos;
		}
	}

	/// <summary>
	/// Aims the Fx outward from Transform_FXParent, reflecting off anything hit within the distance
	/// plus 0.5 on mask 65536. A false argument during a flight only starts the return.
	/// </summary>
	public virtual void Fly(bool activeFly)
	{
		SetBlateAngle(isFly: true);
		if (activeFly)
		{
			Vector3 vector = (_subSkill.Fx.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
			vector.y = 0f;
			if (Physics.Raycast(new Ray(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position, vector), out var hitInfo, (_subSkill.Fx.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).magnitude + 0.5f, 65536))
			{
				vector = Vector3.Reflect(vector, hitInfo.normal);
			}
			_subSkill.Fx.transform.rotation = Quaternion.LookRotation(vector);
			_hasFlyBack = false;
		}
		else if (_activeFly)
		{
			_hasFlyBack = true;
		}
		_activeFly = activeFly;
		_curTime = 0f;
	}

	public override void End()
	{
		base.End();
		_subSkill.Notify.release<bool>(129, Fly);
		_subSkill.Notify.release(130, ResetPosition);
	}
}
