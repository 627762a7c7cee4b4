//奖励表 RewardType 列
public enum RewardType
{
    /// <summary>
    /// AddNewReward casts the stored integer straight to this enum, so these values must match the
    /// reward table.
    /// </summary>
    Skill = 1,
    Gold = 2,
    Diamond = 3,
    Energy = 4,
    Equip = 5,
    Item = 6,
    Chest = 7,
    Key_1 = 8,
    Key_2 = 9,
}
