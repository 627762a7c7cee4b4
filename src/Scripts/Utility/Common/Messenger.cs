/*
 * Typed front ends for events with one or two arguments, keyed by an event-name string. Adding and
 * removing listeners forwards straight to MessengerInternal. A broadcast first asks
 * MessengerInternal.OnBroadcasting whether to continue for that name and mode, then fetches the
 * registered delegates of the matching signature and calls them in list order. The Func overloads
 * pass each listener's return value to a callback, so a caller can collect answers from every
 * listener.
 */
using System;
using UnityEngine;
using System.Linq;

public static class Messenger<T>
{
    public static void AddListener(string eventType, Action<T> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void AddListener<TReturn>(string eventType, Func<T, TReturn> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action<T> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void RemoveListener<TReturn>(string eventType, Func<T, TReturn> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1)
    {
        // Overloads without a mode use MessengerInternal.DEFAULT_MODE.
        Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, Action<TReturn> returnCall)
    {
        Broadcast(eventType, arg1, returnCall, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast(string eventType, T arg1, MessengerMode mode)
    {
        // A false result from OnBroadcasting ends the broadcast before any listener runs.
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }
        
        // The list is requested as Action<T>, the shape that AddListener(string, Action<T>)
        // registers.
        var listenerList = MessengerInternal.GetInvocationList<Action<T>>(eventType);
        
        foreach (var listener in listenerList)
        {
            listener(arg1);
        }
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, Action<TReturn> returnCall, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        var listenerList = MessengerInternal.GetInvocationList<Func<T, TReturn>>(eventType);

        // Select is lazy, so each listener runs just before the loop below passes its result to
        // returnCall. A listener that throws stops the rest. Example: two listeners returning 3
        // and 5 give returnCall(3), then returnCall(5).
        var list = listenerList.Select((del) => del.Invoke(arg1)).Cast<TReturn>();

        foreach (var listener in list)
        {
            returnCall(listener);
        }
    }
}

/// <summary>
/// Same pattern as Messenger&lt;T&gt;, with two arguments passed to each listener.
/// </summary>
public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Action<T, U> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void AddListener<TReturn>(string eventType, Func<T, U, TReturn> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action<T, U> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void RemoveListener<TReturn>(string eventType, Func<T, U, TReturn> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, U arg2, Action<TReturn> returnCall)
    {
        Broadcast(eventType, arg1, arg2, returnCall, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        var listenerList = MessengerInternal.GetInvocationList<Action<T, U>>(eventType);

        foreach (var listener in listenerList)
        {
            listener(arg1, arg2);
        }
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, U arg2, Action<TReturn> returnCall, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        var listenerList = MessengerInternal.GetInvocationList<Func<T, U, TReturn>>(eventType);

        // As in the one-argument version, listeners run lazily, one per loop step.
        var list = listenerList.Select((del) => del.Invoke(arg1, arg2)).Cast<TReturn>();

        foreach (var listener in list)
        {
            returnCall(listener);
        }
    }
}
