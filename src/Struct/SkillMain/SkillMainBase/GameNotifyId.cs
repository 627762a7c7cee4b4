//游戏模式的消息号
public static class GameNotifyId
{
    /// <summary>
    /// This is a const, so its value is copied into each use at compile time.
    /// </summary>
    public const ushort TriggleSummonDeath = 404;
}
