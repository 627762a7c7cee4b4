/*
 * Three-argument messenger: AddListener stores an Action<T, U, V> in MessengerInternal, and
 * Broadcast calls the stored handlers in the order they were added.
 */
using System;

//三个参数的消息
public static class Messenger<T, U, V>
{
    public static void AddListener(string eventType, Action<T, U, V> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, MessengerInternal.DEFAULT_MODE))
        {
            return;
        }
        // OfType keeps only handlers of this exact Action type, so a name registered with another
        // signature calls nothing here.
        foreach (var listener in MessengerInternal.GetInvocationList<Action<T, U, V>>(eventType))
        {
            listener(arg1, arg2, arg3);
        }
    }
}
