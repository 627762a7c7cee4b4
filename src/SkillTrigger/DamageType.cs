/// <summary>
/// How a value is scaled: fixed, or a percent of attack or HP.
/// </summary>
public enum DamageType
{
    Fixed = 0,
    AttackPercent = 1,
    SelfHpPercent = 2,
    TargetHpPercent = 3,
    SelfLostHpPercent = 4,
    TargetLostHpPercent = 5,
    SelfMaxHpPercent = 6,
    TargetMaxHpPercent = 7,
}
