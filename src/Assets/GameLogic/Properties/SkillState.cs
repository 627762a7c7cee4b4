/// <summary>
/// Skill stages, numbered 0 to 3 from None through Finish.
/// </summary>
public enum SkillState
{
    None = 0,
    Ready = 1,
    Execute = 2,
    Finish = 3,
}
