/*
 * Teleports the controller up to _flashDis along its facing, to a point chosen by
 * SkillTools.GetFlashPoint, and ends the trigger within Start.
 */
using System;
using UnityEngine;

public class SkillTrigger_Flash : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_Flash(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float flashDis) : base(index, subSkillBase, condition)
	{
		this._flashDis = flashDis;
	}

	public override void Start()
	{
		base.Start();
		// Only the locally owned network instance moves the controller; every instance still ends
		// at once.
		if (GCenter.Pun.GCenterNetwork.IsMine)
		{
			this._endPoint = this.SubSkill.Ctrl.transform.position + this.SubSkill.Ctrl.SelfTrans.forward * this._flashDis;
			this._endPoint.y = this.SubSkill.Ctrl.transform.position.y;
			this._subSkill.Ctrl.transform.position = SkillTools.GetFlashPoint(this.SubSkill.Ctrl.transform.position, this._endPoint);
		}
		this.End();
	}

	public override void Action()
	{
		base.Action();
	}

	public override void End()
	{
		base.End();
	}

	private Vector3 _endPoint;

	private float _flashDis;
}
