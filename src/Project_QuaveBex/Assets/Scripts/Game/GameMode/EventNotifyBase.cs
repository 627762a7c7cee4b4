/*
 * An event hub keyed by id T that keeps every callback in one list per id, whatever its argument
 * types. Each add and release overload forwards to Add or Release. Each broadcast overload asks
 * Get for the callbacks whose delegate type exactly matches its own argument types and calls them
 * in registration order; other callbacks under the same id are skipped. CleanUp drops all ids and
 * callbacks.
 */
using System;
using System.Collections.Generic;

//按消息号注册/派发回调，回调参数类型与派发参数类型一致才会收到
public class EventNotifyBase<T>
{
    private Dictionary<T, List<Delegate>> _listeners = new Dictionary<T, List<Delegate>>();

    public void add(T id, Callback callback)
    {
        Add(id, callback);
    }

    public void add<A>(T id, Callback<A> callback)
    {
        Add(id, callback);
    }

    public void add<A, B>(T id, Callback<A, B> callback)
    {
        Add(id, callback);
    }

    public void add<A, B, C>(T id, Callback<A, B, C> callback)
    {
        Add(id, callback);
    }

    public void release(T id, Callback callback)
    {
        Release(id, callback);
    }

    public void release<A>(T id, Callback<A> callback)
    {
        Release(id, callback);
    }

    public void release<A, B>(T id, Callback<A, B> callback)
    {
        Release(id, callback);
    }

    public void release<A, B, C>(T id, Callback<A, B, C> callback)
    {
        Release(id, callback);
    }

    public void broadcast(T id)
    {
        foreach (Callback callback in Get<Callback>(id))
        {
            callback();
        }
    }

    public void broadcast<A>(T id, A a)
    {
        foreach (Callback<A> callback in Get<Callback<A>>(id))
        {
            callback(a);
        }
    }

    public void broadcast<A, B>(T id, A a, B b)
    {
        foreach (Callback<A, B> callback in Get<Callback<A, B>>(id))
        {
            callback(a, b);
        }
    }

    public void broadcast<A, B, C>(T id, A a, B b, C c)
    {
        foreach (Callback<A, B, C> callback in Get<Callback<A, B, C>>(id))
        {
            callback(a, b, c);
        }
    }

    public void CleanUp()
    {
        _listeners.Clear();
    }

    private void Add(T id, Delegate callback)
    {
        List<Delegate> list;
        if (!_listeners.TryGetValue(id, out list))
        {
            list = new List<Delegate>();
            _listeners.Add(id, list);
        }
        // Duplicates are kept, so a callback added twice runs twice.
        list.Add(callback);
    }

    private void Release(T id, Delegate callback)
    {
        List<Delegate> list;
        if (_listeners.TryGetValue(id, out list))
        {
            // Remove takes out only the first equal delegate; an unknown id or callback does
            // nothing.
            list.Remove(callback);
        }
    }

    private List<D> Get<D>(T id) where D : Delegate
    {
        // Matches are copied into a new list, so callbacks can add or release during a broadcast
        // without breaking the loop.
        List<D> result = new List<D>();
        List<Delegate> list;
        if (_listeners.TryGetValue(id, out list))
        {
            foreach (Delegate callback in list)
            {
                // The test is on exact delegate type, so a call inferred as broadcast<int> skips a
                // Callback<long>.
                if (callback is D)
                {
                    result.Add((D)callback);
                }
            }
        }
        return result;
    }
}
