/*
 * Abstract skill component for one character: it holds the owner controller and three skill lists,
 * all skills, active and passive, and leaves adding, removing, lookup, cooldown and casting to
 * subclasses. ActiveSkills and PassiveSkills return the live lists rather than copies, so callers
 * that change them change the component itself.
 */
using System.Collections.Generic;

//角色的技能组件：主动技能、被动技能及其释放
public abstract class SkillComponent_Abs : IComponent
{
    protected CharacterBaseCtrl _ctrl;
    protected List<SkillEntityBase> _skills = new List<SkillEntityBase>();
    protected List<SkillEntity> _activeSkills = new List<SkillEntity>();
    protected List<SkillEntity_Passive> _passiveSkills = new List<SkillEntity_Passive>();

    public List<SkillEntity> ActiveSkills
    {
        get { return _activeSkills; }
    }

    public List<SkillEntity_Passive> PassiveSkills
    {
        get { return _passiveSkills; }
    }

    /// <summary>
    /// Only stores the controller and ignores skillIds; an override that relies on _ctrl needs to
    /// call this first.
    /// </summary>
    public virtual void Init(CharacterBaseCtrl ctrl, string[] skillIds)
    {
        _ctrl = ctrl;
    }

    public abstract void OnUpdate();
    public abstract void Clear();
    public abstract void AddSkill(string skillId, bool needAI = false);
    public abstract void RemoveSkill(string skillId);
    public abstract void AddPassive(string subPassiveId);
    public abstract void RemovePassive(string subPassiveId);
    public abstract SkillEntityBase GetSkillItemBySkillId(string id);
    public abstract SkillEntityBase GetSkillItemBySkillId(string id, bool checkCd);
    public abstract void GoToPublicCD();
    public abstract bool InSkillCD(string skillId);
    protected abstract void UseSkill(string skillId, SkillTarget skillTarget, int skillStep);
    protected abstract void UsePassiveSkill(string skillId, SkillTarget skillTarget);
    protected abstract void UseSkillNoCondition(string skillId, SkillTarget skillTarget, int skillStep);
}
