//游戏模式的消息号
public enum ModeEvent : ushort
{
    /// <summary>
    /// Fits ushort; HandGuide_Close takes 405, NotifyTypes 402 and 403.
    /// </summary>
    BossDamage = 406
}
