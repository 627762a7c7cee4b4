//游戏模式与玩家的消息号
public static class NotifyTypes
{
    public const ushort Trigger = 111;
    /// <summary>
    /// PlayerDead and PlayerDie are distinct values, 143 and 402.
    /// </summary>
    public const ushort PlayerDead = 143;
    public const ushort PlayerDie = 402;
    public const ushort MonsterDie = 403;
}
