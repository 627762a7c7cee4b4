/*
 * Runs timed callbacks from a list on a manual clock. Each call to OnInvokeRepeating advances the
 * clock by 0.1 and fires every item whose nextTime has been reached. One-shot items are removed
 * after firing, and repeating items are rescheduled. Callbacks are grouped by an integer type so
 * that OnUnReginTimeDelegate can remove a whole group. InitLogout resets the clock, the list and
 * the id counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class MgrTimeDelegate : BaseMgrSingleton<MgrTimeDelegate>
{
    List<TimeDelegateItem> list = new List<TimeDelegateItem>();
    double curTime = 0;
    /// <summary>
    /// Automatically assigned ids count up from TYPE_MAX, so the first one handed out is TYPE_MAX +
    /// 1.
    /// </summary>
    int commonTimeType = (int)TimeDelegateType.TYPE_MAX;

    public void InitLogout()
    {
        curTime = 0;
        list.Clear();
        commonTimeType = (int)TimeDelegateType.TYPE_MAX;
    }

    public void OnInvokeRepeating()
    {
        // The float 0.1f widens to about 0.1000000015 as a double, so after 10 ticks curTime is
        // about 1.0000000149 rather than exactly 1.
        curTime += 0.1f;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            // A callback can unregister items and shrink the list while this loop runs, so a stale
            // index is skipped instead of being read.
            if (i >= list.Count)
            {
                continue;
            }
            var item = list[i];
            // Example: an item registered at curTime 1.0 with a delay of 0.5 gets nextTime 1.5 and
            // fires on the first tick at which curTime reaches 1.5, so timing resolves in 0.1
            // steps.
            if (item.nextTime <= curTime)
            {
                item.delegateMethod();
                if (item.isRepeat)
                {
                    // A repeat is rescheduled from the current clock, not from the old nextTime,
                    // so a late firing pushes every later firing back by the same amount.
                    item.nextTime = curTime + item.delayTime;
                }
                else
                {
                    // Removing an item shifts the entries after it, so the scan restarts from the
                    // new last index.
                    list.Remove(item);
                    item = null;
                    //重新还原为集合最后一个元素的索引
                    i = list.Count - 1;
                }
            }
        }
    }

    /// <summary>
    /// 注册回调
    /// </summary>
    /// <param name="_delegateMethod">需要走时间流逝后执行的回调</param>
    /// <param name="_delayTime">间隔时间</param>
    /// <param name="_isRepeat">是否重复(注意需要在合适的时机清除)</param>
    public void OnReginTimeDelegate(TimeDelegateType _type, TimeDelegateItem.DelegateMethod _delegateMethod, double _delayTime, bool _isRepeat = false)
    {
        TimeDelegateItem item = new TimeDelegateItem();
        item.delayTime = _delayTime;
        item.nextTime = curTime + _delayTime;
        item.isRepeat = _isRepeat;
        item.delegateMethod = _delegateMethod;
        item.delegateType = (int)_type;

        list.Add(item);
    }
    /// <summary>
    /// 注册回调(不用设置类型!!!!有内部类型区别)
    /// </summary>
    /// <param name="_delegateMethod">需要走时间流逝后执行的回调</param>
    /// <param name="_delayTime">间隔时间</param>
    /// <param name="_isRepeat">是否重复(注意需要在合适的时机清除)</param>
    /// <param name="_timeType">指定类型(0则自动分配)</param>
    public int OnReginCommonTimeDelegate(TimeDelegateItem.DelegateMethod _delegateMethod, double _delayTime, bool _isRepeat = false, int _timeType = 0)
    {
        TimeDelegateItem item = new TimeDelegateItem();
        item.delayTime = _delayTime;
        item.nextTime = curTime + _delayTime;
        item.isRepeat = _isRepeat;
        item.delegateMethod = _delegateMethod;
        // Passing 0 takes the next automatic id. An explicit id above the counter raises the
        // counter, so later automatic ids skip past it: with the counter at TYPE_MAX, passing
        // TYPE_MAX + 5 makes the next automatic id TYPE_MAX + 6.
        if (_timeType == 0)
        {
            commonTimeType++;
            _timeType = commonTimeType;
        }
        else if (_timeType > commonTimeType)
        {
            commonTimeType = _timeType;
        }
        item.delegateType = _timeType;

        list.Add(item);

        return _timeType;
    }

    /// <summary>
    /// 清除对应类型回调
    /// </summary>
    /// <param name="_type"></param>
    public void OnUnReginTimeDelegate(int _type)
    {
        // Iterating backwards lets items be removed without skipping the entry that follows. Every
        // item with the matching type is removed.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            var item = list[i];
            if (item.delegateType == _type)
            {
                list.Remove(item);
                item = null;
            }
        }
    }
}

public class TimeDelegateItem
{
    public double delayTime;
    /// <summary> 下次执行的时间 </summary>
    public double nextTime;
    /// <summary> 是否重复(||注意需要在合适的时机清除)</summary>
    public bool isRepeat;
    public int CommonDelayIndex = 0;

    //回调的类型
    public int delegateType;

    //回调的方法
    public DelegateMethod delegateMethod = null;

    public delegate void DelegateMethod();

}
