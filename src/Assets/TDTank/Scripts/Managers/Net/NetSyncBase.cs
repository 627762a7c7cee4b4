/*
 * Stores the event notifier and character controller given to the constructor so subclasses can
 * use them; Init and Clear are empty virtual hooks for subclasses to override.
 */
using Photon.Pun;

public class NetSyncBase
{
    protected EventNotifyBase<ushort> _notify;
    protected CharacterBaseCtrl _ctrl;
    public NetSyncBase(EventNotifyBase<ushort> notify, CharacterBaseCtrl ctrl)
    {
        _notify = notify;
        _ctrl = ctrl;
    }
    public virtual void Init()
    {
        
    }

    public virtual void Clear()
    {
        
    }

    public void SendRpcToServer(string netState, RpcTarget target, params object[] data)
    {
        
    }
}
