/// <summary>
/// Skill target choices; Emeny is an alias with the same value as Enemy, 0.
/// </summary>
public enum SkillTargetEnum
{
    Enemy = 0,
    Self = 1,
    Teammate = 2,
    SeldAndTeammate = 3,
    All = 4,
    SelfOutCenter = 5,
    Emeny = Enemy,
}
