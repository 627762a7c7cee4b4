/*
 * Runs countdown timers for the whole game from one persistent MonoBehaviour's Update. Callers add
 * a TimerBase (wall-clock Timer or Time.deltaTime-driven Timer_Scale) with a lifetime in
 * milliseconds, a completion callback, an optional interval callback and an optional GameObject
 * whose destruction ends the timer without firing. Each frame UpdateTimer drops timers marked
 * complete, ticks the rest and removes any that throw. Mode timers are also tracked in ModeList so
 * RemoveAllModeList can mark them complete together. Inst is set in OnEnable and is null before
 * that.
 */
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TimerSystem:MonoBehaviour
{
    /// <summary>
    /// Every live timer, ticked in the order added.
    /// </summary>
    private List<TimerBase> list = new List<TimerBase>();
    /// <summary>
    /// Entries stay here, even after completing, until RemoveAllModeList clears the list.
    /// </summary>
    private List<TimerBase> ModeList = new List<TimerBase>();
    /// <summary>
    /// Set by OnEnable, so the most recently enabled instance wins.
    /// </summary>
    private static TimerSystem mInst;
    public static TimerSystem Inst
    {
        get { return mInst; }
    }

    public abstract class TimerBase
    {
        /// <summary>
        /// Total duration in milliseconds; zero or less completes on the first update.
        /// </summary>
        public int lifeTime;
        /// <summary>
        /// Milliseconds that must be strictly exceeded between interval callbacks.
        /// </summary>
        public int interval = 1000;
        public Callback<int> intervalCallback;
        public Callback callback;

        /// <summary>
        /// When assigned, its destruction ends the timer without calling callback.
        /// </summary>
        public GameObject go;

        public abstract bool canCallbak { get; }
        public abstract int surplusTime { get; }

        public bool isComplete { get; set; }

        public abstract void Reset();

        public abstract void OnUpdate();

        protected abstract void Interval(int data);

        public abstract void Clear();

        protected abstract void OnComplete();
    }

    /// <summary>
    /// 毫秒级计时器
    /// </summary>
    public class Timer : TimerBase
    {
        /// <summary>
        /// UtcNow ticks at start; GetTimeStampMs(uOffset) then yields milliseconds elapsed since.
        /// </summary>
        private long uOffset;
        /// <summary>
        /// Elapsed milliseconds at the last interval callback, starting near 0.
        /// </summary>
        private int preSec;
        private int offset;
        private bool hasGameObject = false;
        public override bool canCallbak
        {
            get
            {
                // Without a GameObject the timer can always fire; otherwise Unity's null check
                // turns false once go is destroyed.
                if (!hasGameObject)
                    return true;
                else
                {
                    if (go != null)
                        return true;
                    else
                        return false;
                }
            }
        }


        public override int surplusTime
        {
            get
            {
                // preSec advances only on interval callbacks, so this drops in interval steps,
                // e.g. lifeTime 5000 with one callback at 1001 ms and offset 0 gives 3999; without
                // an interval callback it stays at lifeTime.
                return lifeTime - preSec + offset;
            }
        }

        public Timer()
        {
            uOffset = System.DateTime.UtcNow.Ticks;
            // Read right after uOffset is taken, so this is about 0.
            preSec = (int)DateHandle.GetTimeStampMs(uOffset);
            offset = preSec;
        }

        public Timer(GameObject go)
        {
            this.go = go;
            hasGameObject = true;
            uOffset = System.DateTime.UtcNow.Ticks;
            preSec = (int)DateHandle.GetTimeStampMs(uOffset);
            offset = preSec;
        }

        public override void Reset()
        {
            isComplete = false;
            uOffset = System.DateTime.UtcNow.Ticks;
            preSec = (int)DateHandle.GetTimeStampMs(uOffset);
            offset = preSec;
        }
        /// <summary>
        /// Rebinds go and restarts the clock but leaves isComplete, offset and hasGameObject as
        /// they were, so a timer built without a GameObject still ignores go.
        /// </summary>
        public void Reset(GameObject go)
        {
            this.go = go;
            uOffset = System.DateTime.UtcNow.Ticks;
            preSec = (int)DateHandle.GetTimeStampMs(uOffset);
        }

        public override void OnUpdate()
        {
            if (!canCallbak)
            {
                // A destroyed GameObject completes the timer silently.
                OnComplete();
                return;
            }
            int now = (int)DateHandle.GetTimeStampMs(uOffset);
            if ((now) >= lifeTime)
            {
                if (canCallbak)
                {
                    if (callback != null)
                        callback();
                }
                OnComplete();
            }
            else
            {
                Interval(now);
            }
        }

        protected override void Interval(int data)
        {
            if (intervalCallback != null)
            {
                // The callback gets time since its last firing, e.g. interval 1000 and a frame at
                // 1016 ms passes 1016 and sets preSec to 1016, so the next fires after 2016 ms.
                int offste = data - preSec;
                if (offste > interval)
                {
                    intervalCallback(offste);
                    preSec = data;
                }
            }
        }
        public override void Clear()
        {
            // Dropping references lets callbacks and go be collected; this runs on completion and
            // again when UpdateTimer removes the timer.
            go = null;
            intervalCallback = null;
            callback = null;
        }

        protected override void OnComplete()
        {
            isComplete = true;
            Clear();
        }

        public override string ToString()
        {
            return string.Format("[Timer: offset={0}, lifeTime={1}, interval={2}, go={3}]", offset, lifeTime, interval, go);
        }
    }
    /// <summary>
    /// 毫秒级计时器（根据timeScale）
    /// </summary>
    public class Timer_Scale : TimerBase
    {
        /// <summary>
        /// Accumulated scaled seconds, so the timer stops advancing while Time.timeScale is 0.
        /// </summary>
        float _runTime;
        int _preRun;
        public Timer_Scale()
        {
            _preRun = 0;
            _runTime = 0;
        }

        public override bool canCallbak
        {
            get
            {
                // True when no go was assigned; once an assigned go is destroyed Unity's
                // overloaded != reports it null.
                return ReferenceEquals(go, null) || go != null;
            }
        }

        public override int surplusTime
        {
            get
            {
                // E.g. lifeTime 3000 and _runTime 1.25 gives 1750.
                return (int)(lifeTime - _runTime * 1000);
            }
        }

        /// <summary>
        /// Unlike Timer.Clear, go is kept.
        /// </summary>
        public override void Clear()
        {
            intervalCallback = null;
            callback = null;
        }

        public override void OnUpdate()
        {
            if (!canCallbak)
            {
                OnComplete();
                return;
            }
            _runTime += Time.deltaTime;
            if ((_runTime * 1000) >= lifeTime)
            {
                if (canCallbak)
                {
                    if (callback != null)
                        callback();
                }
                OnComplete();
            }
            else
            {
                Interval((int)(_runTime * 1000));
            }
        }

        public override void Reset()
        {
            isComplete = false;
            _preRun = 0;
            _runTime = 0;
        }

        protected override void Interval(int data)
        {
            if (intervalCallback != null)
            {
                int offste = data - _preRun;
                if (offste > interval)
                {
                    intervalCallback(offste);
                    _preRun = data;
                }
            }
        }

        protected override void OnComplete()
        {
            isComplete = true;
            Clear();
        }
    }



    /// <summary>
    /// 加进去时间循环
    /// </summary>
    public TimerBase AddTimer(TimerBase timer)
    {
        // A null timer is not added and is returned as null.
        if (timer != null)
        {
            list.Add(timer);
        }
        return timer;
    }

    public TimerBase AddModeTimer(TimerBase timer)
    {
        if (timer != null)
        {
            list.Add(timer);
            ModeList.Add(timer);
        }
        return timer;
    }

    /// <summary>
    /// 开始计时
    /// </summary>
    ///  <param name="lifetime">计时时间</param>
    ///  <param name="callback">回调函数</param>
    ///  <param name="needTimeScale">计时器是否受时间缩放影响</param>
    public TimerBase AddTimer(int lifeTime, Callback callback, bool needTimeScale = false)
    {
        TimerBase timer = null;
        if (!needTimeScale)
        {
            timer = new Timer();
        }
        else
        {
            timer = new Timer_Scale();
        }
        // The wall-clock Timer starts at construction, so lifeTime counts from this call.
        timer.lifeTime = lifeTime;
        timer.callback = callback;
        list.Add(timer);

        return timer;
    }
    public TimerBase AddModeTimer(int lifeTime, Callback callback, bool needTimeScale = false)
    {
        TimerBase timer = null;
        if (!needTimeScale)
        {
            timer = new Timer();
        }
        else
        {
            timer = new Timer_Scale();
        }
        timer.lifeTime = lifeTime;
        timer.callback = callback;
        list.Add(timer);
        ModeList.Add(timer);
        return timer;
    }
    public TimerBase AddTimer(GameObject go, int lifeTime, Callback callback, bool needTimeScale = false)
    {
        TimerBase timer = null;
        if (!needTimeScale)
        {
            timer = new Timer(go);
        }
        else
        {
            timer = new Timer_Scale();
            // The scaled timer has no GameObject constructor, so go is assigned directly.
            timer.go = go;
        }
        timer.lifeTime = lifeTime;
        timer.callback = callback;
        list.Add(timer);

        return timer;
    }
    public TimerBase AddTimer(int lifeTime, Callback callback, Callback<int> interval, bool needTimeScale = false)
    {
        TimerBase timer = null;
        if (!needTimeScale)
        {
            timer = new Timer();
        }
        else
        {
            timer = new Timer_Scale();
        }
        timer.lifeTime = lifeTime;
        // interval stays at its default of 1000 ms unless the caller changes it on the returned
        // timer.
        timer.intervalCallback = interval;
        timer.callback = callback;
        list.Add(timer);

        return timer;
    }

    /// <summary>
    /// 删除Timer
    /// </summary>
    public bool Remove(TimerBase timer)
    {
        // Removes only from list, not ModeList, and does not call Clear.
        if (list.Contains(timer))
        {
            list.Remove(timer);
            return true;
        }
        else return false;
    }

    public void RemoveAllModeList()
    {
        for (int i = ModeList.Count, j = 0; j < i; j++)
        {
            if (ModeList[j] != null)
            {
                // Marked complete rather than removed, so UpdateTimer clears and drops them from
                // list on the next frame.
                ModeList[j].isComplete = true;
            }
        }
        ModeList.Clear();
    }
    public void RemoveAll()
    {
        // ModeList is left as is and the removed timers are not cleared.
        list.Clear();
    }
    void OnEnable()
    {
        mInst = this;
    }

    void Awake()
    {
        // Keeps the timer host alive across scene loads.
        DontDestroyOnLoad(this);
    }
    void Update()
    {
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        int count = 0;
        // list.Count is rechecked each pass, so timers added inside callbacks are ticked in the
        // same frame.
        while (count < list.Count)
        {
            if (list[count].isComplete)
            {
                list[count].Clear();
                // count is not advanced because the next timer has shifted into this index; a
                // timer that completed in OnUpdate is only removed on the following frame.
                list.RemoveAt(count);
            }
            else
            {
                try
                {
                    list[count].OnUpdate();
                    count++;
                }
                catch (Exception e)
                {
                    // A throwing timer is dropped without Clear and the loop goes on with the next
                    // one at the same index.
                    list.RemoveAt(count);
                    DebugGame.LogError("关闭了一个报错的计时器");
                    DebugGame.LogError(e.ToString());

                }

            }
        }
    }
}
