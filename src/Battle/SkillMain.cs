/*
 * Main skill holding an ordered list of sub-skill queues, one per step. UseSkill runs the queue
 * for a 1-based step by combining the target into each sub-skill and starting it. Stopping either
 * fast-stops every sub-skill directly or broadcasts event 135 or 106 to each one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillMain : SkillMain_Abs
{
	protected List<SubSkillQueue> _subSkills = new List<SubSkillQueue>();

	protected bool _passive;

	protected string _mainSkillId;

	protected bool _isInit;

	public bool Passive
	{
		get
		{
			return _passive;
		}
	}

	public override string MainSkillId
	{
		get
		{
			return _mainSkillId;
		}
	}

	public override bool IsInit
	{
		get
		{
			return _isInit;
		}
	}

	public override void OnUpdate()
	{
	}

	public List<SubSkillQueue> SubSkills
	{
		get
		{
			return _subSkills;
		}
	}

	public void Init(string skillId, List<SubSkillBase> skills, bool passive = false)
	{
		// Calling Init again appends another queue instead of replacing the existing ones.
		_isInit = true;
		_mainSkillId = skillId;
		_passive = passive;
		AddSkillQueue(skills);
	}

	public void AddSkillQueue(IList<SubSkillBase> skills)
	{
		_subSkills.Add(new SubSkillQueue(skills));
	}

	public override void UseSkill(string atkId, SkillTarget skillTarget, int skillStep)
	{
		// Steps are 1-based: with two queues, step 2 uses index 1 and step 3 returns early. Step 0
		// or less would index out of range.
		if (skillStep > _subSkills.Count)
		{
			return;
		}
		SubSkillQueue subSkillQueue = _subSkills[skillStep - 1];
		foreach (SubSkillBase item in subSkillQueue)
		{
			item.Combine(skillTarget);
			item.StartLogic(atkId);
		}
	}

	public void FastStopSkill()
	{
		foreach (SubSkillQueue subSkill in _subSkills)
		{
			foreach (SubSkillBase item in subSkill)
			{
				item.FastStop();
			}
		}
	}

	public void ShutDown()
	{
		foreach (SubSkillQueue subSkill in _subSkills)
		{
			foreach (SubSkillBase item in subSkill)
			{
				item.Notify.broadcast(135);
			}
		}
	}

	public void StopSkill()
	{
		foreach (SubSkillQueue subSkill in _subSkills)
		{
			foreach (SubSkillBase item in subSkill)
			{
				item.Notify.broadcast(106, false);
			}
		}
	}

	public override void Clear()
	{
	}
}
