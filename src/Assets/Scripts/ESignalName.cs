//游戏模式的信号
public static class ESignalName
{
    public enum SignalEvent : ushort
    {
        /// <summary>
        /// ushort value 405; ModeEvent.BossDamage takes 406.
        /// </summary>
        HandGuide_Close = 405,
    }
}
