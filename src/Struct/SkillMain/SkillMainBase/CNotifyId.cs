//角色与子技能的消息号
public static class CNotifyId
{
    /// <summary>
    /// Shares its number with NotifyIdDefine.ShowEnemyRobot, so both stand for the same message.
    /// </summary>
    public const ushort CallSummonMonster = (ushort)NotifyIdDefine.ShowEnemyRobot;
    public const ushort UpdateFirePower = 141;
}
