/// <summary>
/// Sub-skill contract: an id plus a start call taking the attacker's id.
/// </summary>
public interface ISkill
{
    string SubSkillId { get; }
    void StartLogic(string atkerId);
}
