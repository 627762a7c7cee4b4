/// <summary>
/// Message ids for a character's Notify; AnimEvent is 401, the same as GNotify's OnAnimEnd.
/// </summary>
public enum NotifyIdDefine : ushort
{
    UseSkill = 102,
    FxCreated = 105,
    MoveEnd = 106,
    ShowEnemyRobot = 140,
    FirePowerChange = 142,
    AnimEvent = 401,
}
