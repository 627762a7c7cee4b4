/// <summary>
/// Equipment effect kinds with explicit, non-contiguous values; 4 and 5 have no member.
/// </summary>
public enum EquipEffectType
{
    AddHPMax = 2,
    AddAttackDamage = 3,
    DamageReduction = 6,
    ProbDamageMultipler = 7,
    ProbDamageVampire = 8,
    KillAndLiftHpPercent = 9,
    KillAndLiftAttackPercent = 10,
    Dot = 11,
    ProbStun = 12,
    Chain = 13,
    Division = 14
}
