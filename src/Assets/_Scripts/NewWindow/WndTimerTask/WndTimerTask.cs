/*
 * Window controller for the timed-task list: opening it fills the rows from server time and starts
 * a repeating one-second timer that ticks every row's countdown. On first use it seeds the
 * player's task records from the task table, and it tracks which task ids have a claimable reward
 * so it can broadcast a red-dot count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class WndTimerTask : BaseWndSingleton<WndTimerTask, WndTimerTaskMono>
{
    public const int CoolingTimeSec = 14400;//神将冷却时间4小时

    private Timer timer;

    private List<WndItemTimerTaskMono> lstTask = new List<WndItemTimerTaskMono>();

    private List<int> complete;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        FillData();

        // The timer deletes itself on the first tick after the window object is gone.
        timer = Timer.AddTimer(1f, "TaskCountdown", true).OnCompleted(TaskCountdown);   //冷却时间倒计时
    }

    protected override void AddListener()
    {
        base.AddListener();

        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
    }
    protected override void RemoveListener()
    {
        base.RemoveListener();

        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
    }

    private void RefreshLocalText()
    {
        // Rows are recomputed against fresh server time rather than only having their labels
        // redrawn.
        MgrNewMain.instance.OnGetNetWebTimeStamp(_dt => {
            foreach (var item in lstTask)
            {
                item.Refresh(_dt);
            }
        }, false);
    }

    private void FillData()
    {
        MgrNewMain.instance.OnGetNetWebTimeStamp(_dt => {
            var tasks = GameDataManager.PlayerTimeTasks;
            #region 默认设置数据
            if (tasks.Data.Count == 0)
            {
                int lastTaskId = 0;//上一个任务ID
                var list = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup(3);
                for (int i = 0; i < list.Count; i++)
                {
                    // Takes the first task and then only tasks whose id is at least 10 above the
                    // last one taken, e.g. ids 101, 102, 111, 125 give 101, 111 and 125.
                    if (lastTaskId <= 0 || list[i].Id - lastTaskId >= 10)
                    {
                        lastTaskId = list[i].Id;
                        tasks.Add(new TimeTasks.Info(list[i]));
                    }
                }
            }
            #endregion

            lstTask.Clear();
            for (int i = 0; i < tasks.Data.Count; i++)
            {
                var data = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(tasks.Data[i].Id);
                var item = CommonFunction.GetNewItem<WndItemTimerTaskMono>(ref lstTask, i, mono.tranGrid);
                item.SetModel(i);
                item.SetData(data, _dt);//当前服务器时间
            }
        }, true);
    }

    void TaskCountdown()
    {
        if (wnd == null)
        {
            Timer.DelTimer(timer);
            return;
        }

        foreach (var item in lstTask)
        {
            item.Countdown(true);
        }
    }

    /// <summary>
    /// complete holds each claimable id once and is created in OnInit, which must run before any
    /// row reports. The broadcast sends the count as text, or an empty string when none remain.
    /// </summary>
    public void UpdateTaskState(bool add, int id)
    {
        if (add)
        {
            if (complete.Contains(id))
                return;

            complete.Add(id);

            int index = lstTask.FindIndex(t => t.Data.Id == id);
        }
        else
        {
            if (!complete.Contains(id))
                return;

            complete.Remove(id);

            int index = lstTask.FindIndex(t => t.Data.Id == id);
        }

        Messenger<string>.Broadcast("RefreshRedDot_TRIAL", complete.Count > 0 ? complete.Count.ToString() : string.Empty);
    }

    public override void OnInit(WndTimerTaskMono _T2)
    {
        base.OnInit(_T2);
        complete = new List<int>();
    }
}
