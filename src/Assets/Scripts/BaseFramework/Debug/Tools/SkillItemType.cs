/*
 * Exposes MySkillType.ACTIVE as a constant named Active.
 */
using IO.Operations;

public static class SkillItemType
{
    public const MySkillType Active = MySkillType.ACTIVE;
}
