/*
 * A static registry holding one multicast delegate per broadcast type. Registering adds a handler,
 * and sending calls every handler for that type with the arguments.
 */
using System.Collections.Generic;

//界面刷新广播
public static class MgrBroadCast
{
    public delegate void BroadCastDelegate(params object[] args);

    private static Dictionary<BroadCastType, BroadCastDelegate> _listeners = new Dictionary<BroadCastType, BroadCastDelegate>();

    public static void ReginBroadCast(BroadCastType type, BroadCastDelegate method)
    {
        BroadCastDelegate old;
        _listeners.TryGetValue(type, out old);
        // Removing before adding leaves one copy when the same method registers twice. A missing
        // key gives null, and null minus a delegate stays null.
        _listeners[type] = old - method + method;
    }

    public static void SendBroadCast(BroadCastType type, params object[] args)
    {
        BroadCastDelegate method;
        if (_listeners.TryGetValue(type, out method) && method != null)
        {
            method(args);
        }
    }
}
