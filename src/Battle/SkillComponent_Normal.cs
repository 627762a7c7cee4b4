/*
 * Skill component that applies start buffs and cooldowns when skills fire, records the current
 * skill and its target, and drives passive skills from notifier events. Init hooks handlers for
 * cooldown refresh (113), passive condition checks (111), and passive cancels by condition (114)
 * or by buff type (115); Clear releases them. A passive whose condition passes is not run
 * directly; it is broadcast as event 112, which the base class routes to UsePassiveSkill. The
 * component also keeps the outside and inside SkillMainAround instances and a list of sub-skill
 * passives.
 */
using System;
using System.Collections.Generic;
using AI;
using UnityEngine;

public class SkillComponent_Normal : SkillComponent_Normal_Third
{
	private SkillTarget _curSkillTarget;

	private SkillMainAround _aroundOutside;

	private SkillMainAround _aroundInside;

	protected List<SkillEntity_Passive> _subSkillPassive = new List<SkillEntity_Passive>();

	public SkillTarget CurSkillTarget
	{
		get
		{
			return _curSkillTarget;
		}
	}

	public SkillMainAround Around_Outside
	{
		get
		{
			return _aroundOutside;
		}
		set
		{
			_aroundOutside = value;
		}
	}

	public SkillMainAround Around_Inside
	{
		get
		{
			return _aroundInside;
		}
		set
		{
			_aroundInside = value;
		}
	}

	public List<SkillEntity_Passive> SubSkillPassive
	{
		get
		{
			return _subSkillPassive;
		}
	}

	public override void Init(CharacterBaseCtrl ctrl, string[] skillIds)
	{
		base.Init(ctrl, skillIds);
		// Requires at least two passive entries after base Init. If either entry's main is not a
		// SkillMainAround, its field becomes null.
		_aroundOutside = _passiveSkills[0].SkillMain as SkillMainAround;
		_aroundInside = _passiveSkills[1].SkillMain as SkillMainAround;
		ctrl.Notify.add<string, float>(113, RefreshCd);
		ctrl.Notify.add<SkillTrigger.ConditionType, PassiveItemParam>(111, CheckPassive);
		ctrl.Notify.add<SkillTrigger.ConditionType, bool>(114, CancelPassive);
		ctrl.Notify.add<SkillEffectType, bool>(115, CancelPassiveByBuffType);
	}

	protected override void UseSkill(string skillId, SkillTarget skillTarget, int skillStep)
	{
		// The lookup already excludes cooling skills, so the IsInCD check below is a second guard.
		SkillEntityBase skillItemBySkillId = GetSkillItemBySkillId(skillId, true);
		if (skillItemBySkillId == null)
		{
			return;
		}
		if (skillItemBySkillId.IsInCD())
		{
			return;
		}
		// Only a SkillEntity updates the current skill id, applies start buffs and stores the
		// target. Any other entity still goes to cooldown and runs.
		if (skillItemBySkillId is SkillEntity)
		{
			_curUseSkillId = skillItemBySkillId.RuneskillData.SkillId;
		}
		skillItemBySkillId.GoToCD(false);
		GoToPublicCD();
		if (skillItemBySkillId is SkillEntity)
		{
			if (skillItemBySkillId.RuneskillData.StartBuffList != null && skillItemBySkillId.RuneskillData.StartBuffList.Length != 0)
			{
				int num = skillItemBySkillId.RuneskillData.StartBuffList.Length;
				for (int i = 0; i < num; i++)
				{
					// Each start buff is stamped in place with this skill id and the caster id,
					// then a copied list is handed to SkillEffectSelfCheck.
					skillItemBySkillId.RuneskillData.StartBuffList[i].skillId = skillItemBySkillId.RuneskillData.SkillId;
					skillItemBySkillId.RuneskillData.StartBuffList[i].shoterID = _ctrl.OwnerID;
				}
				_ctrl.SkillEffectSelfCheck(new List<SkillEffect>(skillItemBySkillId.RuneskillData.StartBuffList));
			}
			_curSkillTarget = skillTarget;
		}
		skillItemBySkillId.UseSkill(_ctrl.OwnerID, skillTarget);
	}

	protected override void UsePassiveSkill(string skillId, SkillTarget skillTarget)
	{
		SkillEntityBase skillItemBySkillId = GetSkillItemBySkillId(skillId, true);
		if (skillItemBySkillId == null)
		{
			return;
		}
		// Passives get cooldown and start buffs here. An active SkillEntity arriving through this
		// event runs without starting its cooldown.
		if (skillItemBySkillId is SkillEntity_Passive)
		{
			if (skillItemBySkillId.IsInCD())
			{
				return;
			}
			skillItemBySkillId.GoToCD(false);
			if (skillItemBySkillId.RuneskillData.StartBuffList != null && skillItemBySkillId.RuneskillData.StartBuffList.Length != 0)
			{
				int num = skillItemBySkillId.RuneskillData.StartBuffList.Length;
				for (int i = 0; i < num; i++)
				{
					skillItemBySkillId.RuneskillData.StartBuffList[i].skillId = skillItemBySkillId.RuneskillData.SkillId;
					skillItemBySkillId.RuneskillData.StartBuffList[i].shoterID = _ctrl.OwnerID;
				}
				_ctrl.SkillEffectSelfCheck(new List<SkillEffect>(skillItemBySkillId.RuneskillData.StartBuffList));
			}
			skillItemBySkillId.UseSkill(_ctrl.OwnerID, skillTarget);
		}
		else if (skillItemBySkillId is SkillEntity)
		{
			skillItemBySkillId.UseSkill(_ctrl.OwnerID, skillTarget);
		}
	}

	private void CheckPassive(SkillTrigger.ConditionType type, PassiveItemParam param)
	{
		int count = _passiveSkills.Count;
		for (int i = 0; i < count; i++)
		{
			SkillEntity_Passive skillEntity_Passive = _passiveSkills[i];
			// Each passive whose trigger type matches has this event's parameters loaded into its
			// condition before the check.
			if (skillEntity_Passive.ConfigItem.Type == type)
			{
				skillEntity_Passive.ConfigItem.Condition.Init(param.ConditionParams);
				if (skillEntity_Passive.ConfigItem.Condition.CheckCondition())
				{
					SyncPassiveSkill(skillEntity_Passive, param);
				}
				else if (skillEntity_Passive.ConfigItem.CanCancelSkill)
				{
					skillEntity_Passive.CancelSkill(false);
				}
			}
		}
	}

	private void SyncPassiveSkill(SkillEntity_Passive item, PassiveItemParam param)
	{
		// Only the start position and target id are set. The skill id goes out as event 112, so
		// UsePassiveSkill handles the actual use.
		SkillTarget skillTarget = new SkillTarget();
		skillTarget.StartPos = param.Pos;
		skillTarget.TargetId = param.PlayerId;
		_ctrl.Notify.broadcast(112, item.RuneskillData.SkillId, skillTarget);
	}

	private void CancelPassive(SkillTrigger.ConditionType type, bool goToCD)
	{
		for (int i = 0; i < _passiveSkills.Count; i++)
		{
			SkillEntity_Passive skillEntity_Passive = _passiveSkills[i];
			if (skillEntity_Passive.ConfigItem.Type == type)
			{
				skillEntity_Passive.CancelSkill(goToCD);
				// RebornOnce passives are removed after cancelling. The index steps back to
				// revisit the slot that a removal shifts into, and the loop rereads Count each
				// pass.
				if (type == SkillTrigger.ConditionType.RebornOnce)
				{
					RemovePassive(skillEntity_Passive.SkillMain.MainSkillId);
					i--;
				}
			}
		}
	}

	private void CancelPassiveByBuffType(SkillEffectType type, bool goToCD)
	{
		int count = _passiveSkills.Count;
		bool flag = false;
		for (int i = 0; i < count; i++)
		{
			SkillEntity_Passive skillEntity_Passive = _passiveSkills[i];
			if (skillEntity_Passive.RuneskillData.StartBuffList == null)
			{
				continue;
			}
			int num = skillEntity_Passive.RuneskillData.StartBuffList.Length;
			flag = false;
			for (int j = 0; j < num; j++)
			{
				SkillEffect skillEffect = skillEntity_Passive.RuneskillData.StartBuffList[j];
				if (skillEffect.effectType == type)
				{
					flag = true;
					// Buff ids are the skill id, an underscore and the numeric effect type; for
					// example, skill "1010" with effect type 3 gives "1010_3".
					_ctrl.BuffManager.RemoveBuffById(skillEntity_Passive.RuneskillData.SkillId + "_" + (int)skillEffect.effectType);
				}
			}
			// The cooldown starts only if at least one matching buff was found and goToCD is set.
			if (flag && goToCD)
			{
				skillEntity_Passive.GoToCD(false);
			}
		}
	}

	/// <summary>
	/// "all" refreshes every active skill, "cur" refreshes only the last used active skill, and
	/// "other" refreshes every active skill except that one. Any other string does nothing.
	/// </summary>
	private void RefreshCd(string str, float increaseCd)
	{
		if (str.Equals("all"))
		{
			int count = _activeSkills.Count;
			for (int i = 0; i < count; i++)
			{
				_activeSkills[i].RefreshCd(increaseCd);
			}
		}
		else if (str.Equals("cur"))
		{
			// checkCd is false so that a current skill in cooldown is still found.
			SkillEntity skillEntity = GetSkillItemBySkillId(_curUseSkillId, false) as SkillEntity;
			if (skillEntity == null)
			{
				return;
			}
			skillEntity.RefreshCd(increaseCd);
		}
		else
		{
			if (!str.Equals("other"))
			{
				return;
			}
			int count2 = _activeSkills.Count;
			for (int j = 0; j < count2; j++)
			{
				SkillEntity skillEntity2 = _activeSkills[j];
				if (skillEntity2.RuneskillData.SkillId != _curUseSkillId)
				{
					skillEntity2.RefreshCd(increaseCd);
				}
			}
		}
	}

	public override void AddSkill(string skillId, bool needAI)
	{
		// Longer ids become active skills, optionally registered with the AI; the cast assumes the
		// AI component is an AIComponent_Player. Shorter ids go to AddPassive.
		if (skillId.Length > 6)
		{
			SkillEntityBase skillEntityBase = null;
			skillEntityBase = new SkillEntity();
			skillEntityBase.Init(_ctrl, skillId);
			_activeSkills.Add(skillEntityBase as SkillEntity);
			_skills.Add(skillEntityBase);
			if (!needAI)
			{
				return;
			}
			(_ctrl.AiComponent as AIComponent_Player).AddSkill(skillEntityBase);
		}
		else
		{
			AddPassive(skillId);
		}
	}

	public override void AddPassive(string subPassiveId)
	{
		if (string.IsNullOrEmpty(subPassiveId))
		{
			return;
		}
		SkillEntity_Passive skillEntity_Passive = new SkillEntity_Passive();
		skillEntity_Passive.Init(_ctrl, subPassiveId);
		_passiveSkills.Add(skillEntity_Passive);
		_skills.Add(skillEntity_Passive);
		// The id must parse as an integer. Values from 101001 to 199999 are also kept in
		// _subSkillPassive, so "150000" is kept and "101000" is not.
		int num = int.Parse(subPassiveId);
		if (num > 101000 && num < 200000)
		{
			_subSkillPassive.Add(skillEntity_Passive);
		}
		// A RemainHp passive is checked at once against the owner's own id, at a position one unit
		// above the owner.
		if (skillEntity_Passive != null && skillEntity_Passive.ConfigItem.Type == SkillTrigger.ConditionType.RemainHp)
		{
			CheckPassive(SkillTrigger.ConditionType.RemainHp, new PassiveItemParam(new string[1] { _ctrl.OwnerID }, _ctrl.OwnerID, _ctrl.SelfTrans.position + Vector3.up));
		}
		// Reborn and RebornOnce passives fire immediately through event 112 with a zero position.
		if (skillEntity_Passive != null && (skillEntity_Passive.ConfigItem.Type == SkillTrigger.ConditionType.Reborn || skillEntity_Passive.ConfigItem.Type == SkillTrigger.ConditionType.RebornOnce))
		{
			SyncPassiveSkill(skillEntity_Passive, new PassiveItemParam(null, _ctrl.OwnerID, Vector3.zero));
		}
		// A newly added around-type passive replaces the matching outside or inside slot.
		if (!(skillEntity_Passive.SkillMain is SkillMainAround))
		{
			return;
		}
		SkillMainAround skillMainAround = skillEntity_Passive.SkillMain as SkillMainAround;
		if (skillMainAround.AroundSkilType == AroundSkillType.WponOutside)
		{
			_aroundOutside = skillMainAround;
		}
		else if (skillMainAround.AroundSkilType == AroundSkillType.WponInside)
		{
			_aroundInside = skillMainAround;
		}
	}

	public override void Clear()
	{
		// Base Clear releases 102, 112 and 118 and clears each skill. This method then releases
		// the four handlers added in Init.
		base.Clear();
		_ctrl.Notify.release<string, float>(113, RefreshCd);
		_ctrl.Notify.release<SkillTrigger.ConditionType, PassiveItemParam>(111, CheckPassive);
		_ctrl.Notify.release<SkillTrigger.ConditionType, bool>(114, CancelPassive);
		_ctrl.Notify.release<SkillEffectType, bool>(115, CancelPassiveByBuffType);
	}
}
