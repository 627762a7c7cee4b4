/*
 * Builds and runs a character's skills from a list of skill id strings. Ids longer than six
 * characters become active entities and shorter ones become passive entities, all kept in the
 * shared _skills, _activeSkills and _passiveSkills lists. Init runs once and binds four handlers
 * to the controller's Notify channel, and Clear releases the same four. Using an active skill
 * checks its cooldown, applies start buffs stamped with the owner id, starts its own and the
 * public cooldown, then fires the skill. A passive skill fires when it is added (Reborn type) or
 * when CheckPassive finds its condition met, and CheckPassive cancels it when the condition fails.
 */
using System;
using System.Collections.Generic;
using AI;
using UnityEngine;

namespace AI
{
public class AISkillComponent : SkillComponentBase
{
    /// <summary>
    /// Set on the first Init, so later Init calls on this instance are ignored, even when they pass
    /// other ids.
    /// </summary>
    private bool _isInit;
    public override void Init(CharacterBaseCtrl ctrl, string[] skillIds)
    {
        if (_isInit) return;
        _isInit = true;
        base.Init(ctrl, skillIds);
        int skillNum = skillIds.Length;
        _skills.Clear();
        _activeSkills.Clear();
        _passiveSkills.Clear();
        // Example: "1234567" (seven characters) becomes a SkillEntity_AI, "1234" becomes a
        // passive, and "" or "0" is skipped.
        for (int i = 0; i < skillNum; i++)
        {
            if (skillIds[i].Length > 6)
            {
                SkillEntityBase skill = new SkillEntity_AI();
                skill.Init(_ctrl, skillIds[i]);
                _activeSkills.Add(skill as SkillEntity_AI);
                _skills.Add(skill);
            }
            else if (!string.IsNullOrEmpty(skillIds[i]) && !skillIds[i].Equals("0"))
            {
                AddPassive(skillIds[i]);
            }
        }

        Dic = new Dictionary<string, Queue<SubSkillBase>>();

        // Each add here has a matching release in Clear with the same id and type arguments, which
        // the release needs in order to unbind the handler.
        ctrl.Notify.add<string, SkillTarget, int>(102, UseSkill);
        ctrl.Notify.add<string, SkillTarget>(112, UsePassiveSkill);
        ctrl.Notify.add<SkillTrigger.ConditionType, PassiveItemParam>(111, CheckPassive);

        ctrl.Notify.add<string, SkillTarget, int>(118, UseSkillNoCondition);
    }
    /// <summary>
    /// This builds a plain SkillEntity rather than a SkillEntity_AI, so UseSkill skips start buffs
    /// and _curUseSkillId for it. needAI requires AiComponent to be an AIComponent_Player.
    /// </summary>
    public override void AddSkill(string skillId, bool needAI)
    {
        SkillEntityBase skill = null;
        if (skillId.Length > 6)
        {
            skill = new SkillEntity();
            skill.Init(_ctrl, skillId);
            _activeSkills.Add(skill as SkillEntity);
            _skills.Add(skill);
            if (needAI)
            {
                (_ctrl.AiComponent as AIComponent_Player).AddSkill(skill as SkillEntity);
            }
        }
        else
        {
            AddPassive(skillId);
        }
    }

    protected override void UseSkill(string skillId, SkillTarget skillTarget, int skillStep)
    {
        SkillEntityBase skillEntity = GetSkillItemBySkillId(skillId);
        if (skillEntity == null || skillEntity.IsInCD()) return;

        // Only SkillEntity_AI skills apply start buffs here. Each buff gets the owner id as its
        // shooter before a copy of the list goes to the self-check.
        if (skillEntity as SkillEntity_AI != null && skillEntity.RuneskillData.StartBuffList != null && skillEntity.RuneskillData.StartBuffList.Length > 0)
        {
            for (int i = skillEntity.RuneskillData.StartBuffList.Length, j = 0; j < i; j++)
                skillEntity.RuneskillData.StartBuffList[j].shoterID = _ctrl.OwnerID;
            _ctrl.SkillEffectSelfCheck(new List<SkillEffect>(skillEntity.RuneskillData.StartBuffList));
        }

		// Both cooldowns start before the skill fires.
		skillEntity.GoToCD(false);
        base.GoToPublicCD();

        skillEntity.UseSkill(_ctrl.OwnerID, skillTarget);

        if ((skillEntity as SkillEntity_AI) != null)
        {
            _curUseSkillId = skillId;
        }
    }

    public override void Clear()
    {
        _ctrl.Notify.release<string, SkillTarget>(112, UsePassiveSkill);
        _ctrl.Notify.release<string, SkillTarget, int>(102, UseSkill);
        _ctrl.Notify.release<SkillTrigger.ConditionType, PassiveItemParam>(111, CheckPassive);
        _ctrl.Notify.release<string, SkillTarget, int>(118, UseSkillNoCondition);
    }

    public override void AddPassive(string subPassiveId)//添加被动技能
    {
        SkillEntity_Passive sEntity = new SkillEntity_Passive();
        sEntity.Init(_ctrl, subPassiveId);
        _passiveSkills.Add(sEntity);
        _skills.Add(sEntity);

        // A Reborn passive fires as soon as it is added, with no condition params, the owner as
        // target and a zero position.
        if (sEntity != null && sEntity.ConfigItem.Type == SkillTrigger.ConditionType.Reborn)
        {
            SyncPassiveSkill(sEntity as SkillEntity_Passive, new PassiveItemParam(null, _ctrl.OwnerID, Vector3.zero));
        }
    }
    private void SyncPassiveSkill(SkillEntity_Passive item, PassiveItemParam param)//同步被动技能
    {
        SkillTarget sTarget = new SkillTarget();
        sTarget.StartPos = param.Pos;
        sTarget.TargetId = param.PlayerId;
        // The skill is looked up again by id through UsePassiveSkill, so the passive cooldown
        // still applies.
        UsePassiveSkill(item.RuneskillData.SkillId, sTarget);
    }
    public override void RemovePassive(string subPassiveId)//移除被动技能
    {
        // An id that doesn't resolve to a passive entity leaves both lists unchanged.
        SkillEntity_Passive item = GetSkillItemBySkillId(subPassiveId) as SkillEntity_Passive;
        if (item == null) return;
        _skills.Remove(item);
        _passiveSkills.Remove(item);
    }

    protected override void UsePassiveSkill(string skillId, SkillTarget skillTarget)
    {
        SkillEntityBase skillEntity = GetSkillItemBySkillId(skillId, true);
        if (skillEntity == null) return;
        if (skillEntity as SkillEntity_Passive != null)
        {
            if (skillEntity.IsInCD()) return;

            skillEntity.GoToCD(false);
            if (skillEntity.RuneskillData.StartBuffList != null && skillEntity.RuneskillData.StartBuffList.Length > 0)
            {
                for (int i = skillEntity.RuneskillData.StartBuffList.Length, j = 0; j < i; j++)
                    skillEntity.RuneskillData.StartBuffList[j].shoterID = _ctrl.OwnerID;
                _ctrl.SkillEffectSelfCheck(new List<SkillEffect>(skillEntity.RuneskillData.StartBuffList));
            }

            skillEntity.UseSkill(_ctrl.OwnerID, skillTarget);
            return;
        }

        // A non-passive entity that casts to SkillEntity fires with no cooldown check and no start
        // buffs.
        if (skillEntity as SkillEntity != null)
        {
            skillEntity.UseSkill(_ctrl.OwnerID, skillTarget);
        }
    }

    private void CheckPassive(SkillTrigger.ConditionType type, PassiveItemParam param)
    {
        // Each passive of the given type has its condition re-initialised with this event's params
        // before it is checked. A pass fires the skill and a fail cancels it.
        for (int i = _passiveSkills.Count, j = 0; j < i; j++)
        {
            SkillEntity_Passive skill = _passiveSkills[j] as SkillEntity_Passive;
            if (skill.ConfigItem.Type == type)
            {
                skill.ConfigItem.Condition.Init(param.ConditionParams);
                if (skill.ConfigItem.Condition.CheckCondition())
                {
                    SyncPassiveSkill(skill, param);
                }
                else
                {
                    skill.CancelSkill(false);
                }
            }
        }
    }

    protected override void UseSkillNoCondition(string skillId, SkillTarget skillTarget, int skillStep)
    {
        // A fresh entity is built on every call and is never stored, so there is no cooldown, no
        // start buffs and no list entry.
        SkillEntity skillEntity = new SkillEntity();
        skillEntity.Init(_ctrl, skillId);
        skillEntity.UseSkill(_ctrl.OwnerID, skillTarget);
    }

}
}
