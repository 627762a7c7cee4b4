namespace AI
{
    //怪物 AI 使用的主动技能
    public class SkillEntity_AI : SkillEntity
    {
    }
}
