/*
 * Skill component that registers notifier events for using skills (102), passive skills (112) and
 * unconditional skills (118), and builds entities from an id list. Ids longer than six characters
 * become active skills; other non-empty ids except "0" become passives. Its UseSkill creates an
 * entity on demand for an unknown id and runs it without buff handling. Clear must run to release
 * the three handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillComponent_Normal_Third : SkillComponentBase
{
	public override void Init(CharacterBaseCtrl ctrl, string[] skillIds)
	{
		base.Init(ctrl, skillIds);
		// Dic is created here, so AddDic and RemoveDic need Init to have run.
		Dic = new Dictionary<string, Queue<SubSkillBase>>();
		ctrl.Notify.add<string, SkillTarget, int>(102, UseSkill);
		ctrl.Notify.add<string, SkillTarget>(112, UsePassiveSkill);
		ctrl.Notify.add<string, SkillTarget, int>(118, UseSkillNoCondition);
		int num = skillIds.Length;
		// The lists are emptied after base Init, so only the entities built in this loop remain.
		_skills.Clear();
		_activeSkills.Clear();
		_passiveSkills.Clear();
		for (int i = 0; i < num; i++)
		{
			SkillEntityBase skillEntityBase = null;
			// Empty entries and "0" are skipped; for example, "1234567" becomes active and "10101"
			// becomes passive.
			if (!string.IsNullOrEmpty(skillIds[i]) && skillIds[i].Length > 6)
			{
				skillEntityBase = new SkillEntity();
				skillEntityBase.Init(ctrl, skillIds[i]);
				_activeSkills.Add(skillEntityBase as SkillEntity);
				_skills.Add(skillEntityBase);
			}
			else if (!string.IsNullOrEmpty(skillIds[i]) && !skillIds[i].Equals("0"))
			{
				AddPassive(skillIds[i]);
			}
		}
	}

	protected override void UseSkill(string skillId, SkillTarget skillTarget, int skillStep)
	{
		// A miss also happens when an existing entity is in cooldown; then a second entity with
		// the same id is added. The lookup is repeated with checkCd, so a new entity reporting
		// cooldown does not run.
		SkillEntityBase skillEntityBase = GetSkillItemBySkillId(skillId, true);
		if (skillEntityBase == null)
		{
			if (skillId.Length > 6)
			{
				skillEntityBase = new SkillEntity();
				skillEntityBase.Init(_ctrl, skillId);
				_activeSkills.Add(skillEntityBase as SkillEntity);
			}
			else
			{
				skillEntityBase = new SkillEntity_Passive();
				skillEntityBase.Init(_ctrl, skillId);
				_passiveSkills.Add(skillEntityBase as SkillEntity_Passive);
			}
			_skills.Add(skillEntityBase);
			skillEntityBase = GetSkillItemBySkillId(skillId, true);
		}
		if (skillEntityBase != null)
		{
			skillEntityBase.UseSkill(_ctrl.OwnerID, skillTarget);
			// The public cooldown restarts after each run. The entity's own cooldown is not
			// started here.
			GoToPublicCD();
		}
	}

	protected override void UsePassiveSkill(string skillId, SkillTarget skillTarget)
	{
		SkillEntityBase skillItemBySkillId = GetSkillItemBySkillId(skillId, true);
		if (skillItemBySkillId == null)
		{
			return;
		}
		if (skillItemBySkillId is SkillEntity_Passive)
		{
			skillItemBySkillId.UseSkill(_ctrl.OwnerID, skillTarget);
		}
		else if (skillItemBySkillId is SkillEntity)
		{
			skillItemBySkillId.UseSkill(_ctrl.OwnerID, skillTarget);
		}
	}

	/// <summary>
	/// Every passive is cancelled before its list is cleared. Then passives and nulls are removed
	/// from _skills in place, with the index advancing only past kept entries.
	/// </summary>
	public void RemoveAllPassive()
	{
		int count = _passiveSkills.Count;
		for (int i = 0; i < count; i++)
		{
			_passiveSkills[i].CancelSkill(false);
		}
		_passiveSkills.Clear();
		int j = 0;
		while (j < _skills.Count)
		{
			if (_skills[j] == null || _skills[j] is SkillEntity_Passive)
			{
				_skills.RemoveAt(j);
			}
			else
			{
				j++;
			}
		}
	}

	protected virtual void StopSkill(string skillId)
	{
		SkillEntityBase skillItemBySkillId = GetSkillItemBySkillId(skillId, false);
		if (skillItemBySkillId != null && skillItemBySkillId is SkillEntity)
		{
			(skillItemBySkillId as SkillEntity).StopSkill();
		}
	}

	public override void Clear()
	{
		// Without a controller, nothing is released or cleared.
		if (_ctrl != null)
		{
			_ctrl.Notify.release<string, SkillTarget, int>(102, UseSkill);
			int count = _skills.Count;
			for (int i = 0; i < count; i++)
			{
				_skills[i].Clear();
			}
			_ctrl.Notify.release<string, SkillTarget>(112, UsePassiveSkill);
			_ctrl.Notify.release<string, SkillTarget, int>(118, UseSkillNoCondition);
		}
	}

	public override void AddPassive(string subPassiveId)
	{
		SkillEntity_Passive skillEntity_Passive = new SkillEntity_Passive();
		skillEntity_Passive.Init(_ctrl, subPassiveId);
		_passiveSkills.Add(skillEntity_Passive);
		_skills.Add(skillEntity_Passive);
	}

	/// <summary>
	/// Stops the main skill, removes the start buffs by their "skillId_effectType" ids, then drops
	/// the entity from both lists. The code expects StartBuffList to be non-null here.
	/// </summary>
	public override void RemovePassive(string subPassiveId)
	{
		SkillEntity_Passive skillEntity_Passive = GetSkillItemBySkillId(subPassiveId, false) as SkillEntity_Passive;
		if (skillEntity_Passive == null)
		{
			return;
		}
		if (skillEntity_Passive.SkillMain != null)
		{
			skillEntity_Passive.SkillMain.StopSkill();
		}
		int num = skillEntity_Passive.RuneskillData.StartBuffList.Length;
		for (int i = 0; i < num; i++)
		{
			_ctrl.BuffManager.RemoveBuffById(skillEntity_Passive.RuneskillData.SkillId + "_" + (int)skillEntity_Passive.RuneskillData.StartBuffList[i].effectType);
		}
		_skills.Remove(skillEntity_Passive);
		_passiveSkills.Remove(skillEntity_Passive);
	}

	/// <summary>
	/// Builds a fresh entity on every call, bypassing lookup, cooldown and the public cooldown. The
	/// entity is not added to any list.
	/// </summary>
	protected override void UseSkillNoCondition(string skillId, SkillTarget skillTarget, int skillStep)
	{
		SkillEntity skillEntity = new SkillEntity();
		skillEntity.Init(_ctrl, skillId);
		skillEntity.UseSkill(_ctrl.OwnerID, skillTarget);
	}
}
