/*
 * Keeps one multicast delegate per event name in a static dictionary shared by every Messenger
 * variant. Broadcasts ask OnBroadcasting first, then call a copied handler array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//按事件名保存监听
public static class MessengerInternal
{
    private static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    public static readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

    public static void AddListener(string eventType, Delegate listenerBeingAdded)
    {
        Delegate old;
        eventTable.TryGetValue(eventType, out old);
        // Combining with a missing entry just stores the handler. Adding the same handler twice
        // makes it run twice, and mixing delegate types under one name throws ArgumentException.
        eventTable[eventType] = Delegate.Combine(old, listenerBeingAdded);
    }

    public static void RemoveListener(string eventType, Delegate listenerBeingRemoved)
    {
        Delegate old;
        if (eventTable.TryGetValue(eventType, out old))
        {
            Delegate now = Delegate.Remove(old, listenerBeingRemoved);
            // Deleting the emptied entry makes OnBroadcasting report no listener; Delegate.Remove
            // takes out only the last matching occurrence.
            if (now == null)
            {
                eventTable.Remove(eventType);
            }
            else
            {
                eventTable[eventType] = now;
            }
        }
    }

    public static T[] GetInvocationList<T>(string eventType)
    {
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            return d.GetInvocationList().OfType<T>().ToArray();
        }
        return new T[0];
    }

    public static bool OnBroadcasting(string eventType, MessengerMode mode)
    {
        if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
        {
            throw new Exception(string.Format("Broadcasting message {0} but no listener found.", eventType));
        }
        // In the default DONT_REQUIRE_LISTENER mode, a missing name returns false and the
        // broadcast is skipped quietly.
        return eventTable.ContainsKey(eventType);
    }
}
