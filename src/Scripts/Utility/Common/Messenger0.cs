/*
 * Registers parameterless handlers under a string event name and calls them all on Broadcast;
 * storage and lookup live in MessengerInternal.
 */
using System;

//无参数的消息
public static class Messenger
{
    public static void AddListener(string eventType, Action handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, MessengerInternal.DEFAULT_MODE))
        {
            return;
        }
        // Iterates an array copy, so handlers added or removed during this broadcast only affect
        // later broadcasts.
        foreach (var listener in MessengerInternal.GetInvocationList<Action>(eventType))
        {
            listener();
        }
    }
}
