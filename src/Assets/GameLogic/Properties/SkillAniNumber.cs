/// <summary>
/// Skill animation slots: NONE is 0, ONE to SIX equal 1 to 6, and JUMP is 7.
/// </summary>
public enum SkillAniNumber
{
    NONE = 0,
    ONE = 1,
    TWO = 2,
    THREE = 3,
    FOUR = 4,
    FIVE = 5,
    SIX = 6,
    JUMP = 7,
}
