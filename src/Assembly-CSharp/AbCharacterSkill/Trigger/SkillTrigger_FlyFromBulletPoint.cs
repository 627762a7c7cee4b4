/*
 * Uses the same flight machinery as the fly trigger, but the effect is always aimed along the flat
 * direction from the caster's centre to its model's shoot start point. Start builds and resets the
 * fly action, computes that rotation, then starts the flight at once or after a delay. Action
 * reports arrival through event 106, and event 107 resets the flight until End releases it.
 */
using System;
using UnityEngine;

public class SkillTrigger_FlyFromBulletPoint : SkillTrigger.SkillTriggerBase
{
	public FlyAction.FlyParam FlyParam
	{
		get
		{
			return this._flyParam;
		}
	}

	public override void Start()
	{
		this.GetFlyAction(this._flyType, this._flyParam);
		this.RefreshFlyDis();
        Vector3 pos = this._subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.position;
        Vector3 pos2 = this._subSkill.Ctrl.SelfTrans.position;
        // Both points are flattened to y = 0 so the aim is a pure yaw; for example, a muzzle one
        // unit along world +x from the centre gives a rotation facing +x.
        pos.y = 0;
        pos2.y = 0;
        Quaternion tarQ = Quaternion.LookRotation(pos - pos2);
		// tarQ is captured before any delay, so a delayed flight uses the aim from Start time even
		// if the caster turns meanwhile. It also overrides any rotation that GetFlyAction set.
		if (this._delayTime > 0f)
		{
			// The delay in seconds is converted to the timer's milliseconds, and base.Start runs
			// only when the timer fires.
			TimerSystem.Inst.AddModeTimer((int)(this._delayTime * 1000f), delegate()
			{
				base.Start();
				this._subSkill.Fx.transform.rotation = tarQ;
				this._flyAction.Start(this._subSkill.Fx);
			}, false);
			return;
		}
		base.Start();
		this._subSkill.Fx.transform.rotation = tarQ;
		this._flyAction.Start(this._subSkill.Fx);
	}

	public override void Action()
	{
		base.Action();
		this._remainDistance = this._flyAction.FlyUpdate(this.SubSkill.Fx);
		// There is no End call here, so the broadcast repeats each frame while the remaining
		// distance stays at or below zero.
		if (this._remainDistance <= 0f)
		{
			this.SubSkill.Notify.broadcast<bool>(106, false);
		}
	}

	public override void End()
	{
		base.End();
		this.SubSkill.Notify.release(107, new Callback(this.RefreshFlyDis));
	}

	public SkillTrigger_FlyFromBulletPoint(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, FlyType flyType, FlyAction.FlyParam param, float delayTime = 0f) : base(index, skillBase, condition)
	{
		this._flyType = flyType;
		this._flyParam = param;
		this._delayTime = delayTime;
		this.SubSkill.Notify.add(107, new Callback(this.RefreshFlyDis));
	}

	/// <summary>
	/// ReflectFollow has no case here, so it leaves _flyAction as it was, and Init is skipped while
	/// that is null.
	/// </summary>
	protected virtual void GetFlyAction(FlyType flyType, FlyAction.FlyParam param)
	{
		switch (flyType)
		{
		case FlyType.Line:
		case FlyType.Multiple:
			this._flyAction = new FlyAction.FlyActionStraight();
			break;
		case FlyType.Curve:
		{
			// The temporary object only converts StartEuler into a forward vector and is destroyed
			// straight after.
			GameObject gameObject = new GameObject();
			gameObject.transform.rotation = Quaternion.Euler(this.SubSkill.SkillTarget.StartEuler);
			this._flyAction = new FlyActionCurve(this.SubSkill.Ctrl.SelfTrans, gameObject.transform.forward);
			UnityEngine.Object.Destroy(gameObject);
			break;
		}
		case FlyType.Around:
			this._flyAction = new FlyAction_Around(this.SubSkill.Ctrl);
			break;
		case FlyType.Follow:
		{
			CharacterBaseCtrl playerCtrl = RoomDataManager.instance.GetPlayerCtrl(this._subSkill.SkillTarget.TargetId);
            // Without a target player, the effect copies the caster's rotation, which Start's aim
            // then replaces; the follow action still receives the null player.
            if (playerCtrl == null)
            {
                this.SubSkill.Fx.transform.rotation = this.SubSkill.Ctrl.SelfTrans.rotation;
            }
			this._flyAction = new FlyAction_Follow(playerCtrl);
			break;
		}
		case FlyType.SLine:
			this._flyAction = new FlyAction_SLine(this.SubSkill.Ctrl.SelfTrans);
			break;
		case FlyType.ReflectLine:
			this._flyAction = new FlyAction_ReflectFly(this.SubSkill.Ctrl);
			break;
		case FlyType.Reflect:
			this._flyAction = new FlyAction_Reflect(this.SubSkill.Ctrl);
			break;
		case FlyType.CurveAngle:
		{
			GameObject gameObject2 = new GameObject();
			gameObject2.transform.rotation = Quaternion.Euler(this.SubSkill.SkillTarget.StartEuler);
			this._flyAction = new FlyAction_CurveAngle(this.SubSkill.Ctrl.SelfTrans, gameObject2.transform.forward);
			UnityEngine.Object.Destroy(gameObject2);
			break;
		}
		case FlyType.DropDown:
			this._flyAction = new FlyAction_DropDown();
			break;
		case FlyType.DropFollow:
		{
			CharacterBaseCtrl playerCtrl2 = RoomDataManager.instance.GetPlayerCtrl(this._subSkill.SkillTarget.TargetId);
            if (playerCtrl2 == null)
            {
                this.SubSkill.Fx.transform.rotation = this.SubSkill.Ctrl.SelfTrans.rotation;
            }
			// Requires a FlyParam_DropFollow; otherwise the as-cast yields null and this line
			// throws before the action is built.
			this._subSkill.Fx.transform.rotation = Quaternion.Euler((param as FlyAction.FlyParam_DropFollow).Euler);
			this._flyAction = new FlyAction_DropFollow(playerCtrl2);
			break;
		}
		}
		if (this._flyAction != null)
		{
			// Init failures are logged with the sub-skill id and not rethrown.
			try
			{
				this._flyAction.Init(param);
			}
			catch
			{
				Debug.LogError(this._subSkill.SubSkillId + " 参数配置错误");
			}
		}
	}

	/// <summary>
	/// Resets the current action; it runs after GetFlyAction in Start and whenever event 107 fires.
	/// </summary>
	protected void RefreshFlyDis()
	{
		this._flyAction.Reset();
	}

	protected FlyType _flyType;

	protected FlyAction.FlyParam _flyParam;

	protected FlyActionBase _flyAction;

	protected float _remainDistance;

	protected string[] _actionParam;

	protected float _delayTime;

	protected float _time;
}
