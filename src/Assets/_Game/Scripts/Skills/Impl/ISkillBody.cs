/// <summary>
/// Main-skill contract: an id, use on a target at a step, and clear.
/// </summary>
public interface ISkillBody
{
    string MainSkillId { get; }
    void UseSkill(string atkId, SkillTarget skillTarget, int skillStep);
    void Clear();
}
