/*
 * Ends the sub-skill when the controller reports an animation event on 401 whose name matches the
 * configured one. Start subscribes and the matching event calls End. End removes ImmuneDeBuff
 * buffs, sends 106 with false when _finish is set or 134 otherwise, and then unsubscribes.
 */
using System;
using UnityEngine;

public class SkillTrigger_EndTriggerForAni : SkillTrigger.SkillTriggerBase
{
	public SkillTrigger_EndTriggerForAni(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string animName, bool finish = false) : base(index, skillBase, condition)
	{
		this._animStr = animName;
		this._finish = finish;
	}

	public override void Start()
	{
		base.Start();
		this._subSkill.Ctrl.Notify.@add<string>(401, new Callback<string>(this.OnAnimEvent));
	}

	public override void Action()
	{
		base.Action();
	}

	private void OnAnimEvent(string aniName)
	{
		// The comparison is an exact, case-sensitive string match, so events with other names are
		// ignored.
		if (this._animStr == aniName)
		{
			this.End();
		}
	}

	public override void End()
	{
		base.End();
		this.SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.ImmuneDeBuff);
		if (this._finish)
		{
			this.SubSkill.Notify.broadcast<bool>(106, false);
		}
		else
		{
			this.SubSkill.Notify.broadcast(134);
		}
		this._subSkill.Ctrl.Notify.release<string>(401, new Callback<string>(this.OnAnimEvent));
	}

	private string _animStr;

	private bool _finish;
}
