/*
 * Skill trigger contract: an id plus start, action and end steps.
 */
namespace SkillTrigger
{
    public interface ISkillTrigger
    {
        string TriggerId { get; }
        void Start();
        void Action();
        void End();
    }
}
