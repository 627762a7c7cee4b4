//环绕武器：外圈/内圈
public enum AroundSkillType
{
    /// <summary>
    /// Implicit values: WponOutside is 0 and WponInside is 1.
    /// </summary>
    WponOutside,
    WponInside,
}
