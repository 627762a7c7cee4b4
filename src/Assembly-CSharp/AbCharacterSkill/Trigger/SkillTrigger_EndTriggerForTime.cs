/*
 * Counts a configured time down each frame and ends the sub-skill when it drops below zero. On
 * ending, ImmuneDeBuff buffs are removed, an optional finishing animation is cross-faded in, and
 * 106 with false or 134 is sent depending on _finish.
 */
using System;
using UnityEngine;

public class SkillTrigger_EndTriggerForTime : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_EndTriggerForTime(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, float endTime, bool finish = false, string finishAni = "") : base(index, skillBase, condition)
	{
		this._endTime = endTime;
		this._finish = finish;
		this._finishAni = finishAni;
	}

	public override void Start()
	{
		base.Start();
	}

	public override void Action()
	{
		base.Action();
		// A negative end time disables the countdown, so only an outside End call stops this
		// trigger. An end time of zero ends on the first Action, since zero minus any positive
		// frame time is below zero.
		if (this._endTime >= 0f)
		{
			this._endTime -= Time.deltaTime;
			if (this._endTime < 0f)
			{
				this.End();
			}
		}
	}

	public override void End()
	{
		base.End();
		Debug.Log("end....SkillTrigger_EndTriggerForTime" + this._subSkill.SubSkillId);
		this.SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.ImmuneDeBuff);
		// An empty name skips the 0.05 s cross-fade.
		if (this._finishAni.Length > 0)
		{
			this._subSkill.Ctrl.modelEntity.Animator.CrossFade(this._finishAni, 0.05f);
		}
		if (this._finish)
		{
			this.SubSkill.Notify.broadcast<bool>(106, false);
		}
		else
		{
			this.SubSkill.Notify.broadcast(134);
		}
	}

	private float _endTime;

	private bool _finish;

	private string _finishAni;
}
