/*
 * Abstract skill base that holds the character controller and the current SkillTarget. Subclasses
 * supply the sub-skill id, setup from ids and a config string, damage calculation, and starting
 * the logic for an attacker id.
 */
using SkillTrigger;

public abstract class SkillBase_Abs : ISkill
{
    protected CharacterBaseCtrl _ctrl;

    public CharacterBaseCtrl Ctrl
    {
        get { return _ctrl; }
    }

    protected SkillTarget _skillTarget;

    public SkillTarget SkillTarget
    {
        get { return _skillTarget; }
        set { _skillTarget = value; }
    }

    public abstract string SubSkillId { get; }

    public abstract void CalculateDamage();

    public abstract void Init(string mainSkillId, string subskillId,
        string configStr);

    public abstract void StartLogic(string atkerId);
    public abstract void SetSkillTarget(SkillTarget skillTarget);
}
