//发给角色的消息号
public static class ProtocEnum
{
    public enum PlayerBroadcast : ushort
    {
        /// <summary>
        /// 144 also equals MessageName.CancelCharge, so ids are not unique across classes.
        /// </summary>
        Arrive = 144,
        OpenConsole = 145
    }
}
