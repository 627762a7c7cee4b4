/// <summary>
/// Wraps Number, whose HavePoisoning value 13 selects a state counter.
/// </summary>
public static class PlayerStatus
{
    //角色状态计数的下标（playerStateNum）
    public enum Number
    {
        HavePoisoning = 13,
    }
}
