/*
 * Keeps every live timer in one static list. AddTimer registers a timer and returns it so
 * OnCompleted can chain a callback. UpdateAllTimer advances each unpaused timer by scaled or
 * unscaled frame time. When a timer reaches its time it either leaves the list or, if looping,
 * carries its surplus into the next round.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//按帧计时的定时器，由 TimerDriver 每帧驱动
public class Timer
{
    private static List<Timer> _timers = new List<Timer>();

    public string Name { get; private set; }
    public bool IsPause;

    private float _time;
    private float _elapsed;
    private bool _loop;
    private bool _ignoreTimeScale;
    private Action _onCompleted;

    public static Timer AddTimer(float time, string name, bool loop = false, bool ignoreTimeScale = false)
    {
        Timer timer = new Timer();
        timer.Name = name;
        timer._time = time;
        timer._loop = loop;
        timer._ignoreTimeScale = ignoreTimeScale;
        _timers.Add(timer);
        // Reads TimerDriver.Get and discards the result, so that getter runs on every add.
        _ = TimerDriver.Get;
        return timer;
    }

    public Timer OnCompleted(Action onCompleted)
    {
        _onCompleted = onCompleted;
        return this;
    }

    public static void DelTimer(Timer timer)
    {
        _timers.Remove(timer);
    }

    public static void DelTimer(string name)
    {
        _timers.RemoveAll(t => t.Name == name);
    }

    public static void UpdateAllTimer()
    {
        // Loops over a copy so callbacks may add or delete timers; Contains skips any timer
        // deleted earlier in the same pass.
        foreach (Timer timer in _timers.ToArray())
        {
            if (!timer.IsPause && _timers.Contains(timer))
            {
                timer.Tick();
            }
        }
    }

    private void Tick()
    {
        _elapsed += _ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (_elapsed < _time)
        {
            return;
        }
        if (_loop)
        {
            // Keeps the surplus, e.g. time 1 and elapsed 1.25 leave 0.25; the 0.0001 floor makes a
            // zero-time loop fire once per tick.
            _elapsed -= Mathf.Max(_time, 0.0001f);
        }
        else
        {
            _timers.Remove(this);
        }
        if (_onCompleted != null)
        {
            _onCompleted();
        }
    }
}
