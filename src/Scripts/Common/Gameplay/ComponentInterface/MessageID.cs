/// <summary>
/// Named ushort message numbers; each member's explicit value is the number itself.
/// </summary>
public enum MessageID : ushort
{
    MsgID_SkillTrigger = 111,
    MsgID_StopMoveSkillTrigger = 114,
    MsgID_PlayerCtrl_OperateBegin = 127,
}
