/*
 * Drives one timed-task row by turning the saved task's end time and cooling flag into a seconds
 * counter, lastTime, which picks between a countdown slider, a claim-reward button and an
 * accept-task button. SetData or Refresh recomputes lastTime from a server timestamp, and the
 * window's one-second timer then calls Countdown to tick it down. The two button handlers fetch
 * server time, change and save the player's task record, and redraw. Reaching zero reports the
 * task to WndTimerTask as claimable, and claiming reports it removed.
 */
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

public class WndItemTimerTaskState : MonoBehaviour
{
    public GameObject goState;
    public TextMeshProUGUI txtState;
    public Slider slider;

    public GameObject goRecvTip;

    [Space]
    public GameObject btnRecvTask;
    public TextMeshProUGUI txtRecvTask;
    public GameObject btnRecvReward;
    public TextMeshProUGUI txtRecvReward;
    /// <summary>
    /// Seconds left; -1 means no timer is running, so the accept button shows, and 0 means the
    /// reward is ready.
    /// </summary>
    private int lastTime;//当前距离下次任务或领取奖励的时间
    private bool isCooling;

    public TaskData Data { get; private set; }
    /// <summary>
    /// Returns 0 while cooling, 1 while a task timer runs, 2 when ready to claim or when no saved
    /// record exists, and 3 when a task can be accepted.
    /// </summary>
    public int State
    {
        get
        {
            if (isCooling)
                return 0;
            else if (lastTime > 0)
                return 1;
            else if (lastTime == 0)
                return 2;
            else
                return 3;
        }
    }

    private void Awake()
    {
        CommonFunction.SetButtonClick(this.gameObject, ItemOnClick);
        CommonFunction.SetButtonClick(btnRecvTask, RecvTaskOnClick);
        CommonFunction.SetButtonClick(btnRecvReward, RecvRewardOnClick);
    }

    public void SetData(TaskData data, long dt)
    {
        Data = data;

        Refresh(dt);
        RefreshLocalText();
    }

    public void RefreshLocalText()
    {
        CommonFunction.SetText(txtRecvTask, 2134);
        CommonFunction.SetText(txtRecvReward, 2135);
    }

    public void Refresh(long dt)
    {
        var task = GameDataManager.PlayerTimeTasks.Get(Data.Id);
        if (task != null)
        {
            // A stored time of 0 means no timer; otherwise the remaining seconds are clamped at 0,
            // e.g. Time 1000 at dt 940 gives 60.
            lastTime = task.Time == 0 ? -1 : Mathf.Max(0, (int)(task.Time - dt));
            isCooling = task.Cooling;

            if (isCooling && lastTime <= 0)//冷却结束
            {
                isCooling = false;
                lastTime = -1;//冷却到刷新时间，这里需要特殊处理一下
            }
            RefreshState();
        }
        else
        {
            lastTime = 0;
            CommonFunction.SetObjActive(slider.gameObject, false);
            CommonFunction.SetText(txtState, string.Empty);
        }
    }

    private void RefreshState()
    {
        if (lastTime > 0)
        {
            CommonFunction.SetObjActive(slider.gameObject, true);
            CommonFunction.SetObjActive(btnRecvTask, false);
            CommonFunction.SetObjActive(btnRecvReward, false);
            Countdown(false);
        }
        else if(lastTime == 0)
        {
            CommonFunction.SetObjActive(slider.gameObject, true);
            CommonFunction.SetObjActive(btnRecvTask, false);
            CommonFunction.SetObjActive(btnRecvReward, true);

            slider.value = 1f;
            CommonFunction.SetText(txtState, 2121);

            // The window keeps each id once, so the repeated reports made on every tick while the
            // row sits at zero do not add to its count.
            BaseWndSingleton<WndTimerTask, WndTimerTaskMono>.Instance.UpdateTaskState(true, Data.Id);
        }
        else
        {
            CommonFunction.SetText(txtState, string.Empty);
            CommonFunction.SetObjActive(slider.gameObject, false);
            CommonFunction.SetObjActive(btnRecvTask, true);
            CommonFunction.SetObjActive(btnRecvReward, false);
        }
    }

    /// <summary>
    /// With count false only the display is drawn, as RefreshState does; the window's timer passes
    /// true to take one second off after drawing.
    /// </summary>
    public void Countdown(bool count = true)
    {
        if (lastTime > 0)
        {
            // For example 3725 seconds gives 1, 2 and 5, shown as 01:02:05; below an hour the hour
            // part is dropped, as in 02:05.
            int h = lastTime / 3600;
            int m = (lastTime % 3600) / 60;
            int s = lastTime % 60;
            if (isCooling)
            {
                slider.value = (14400 - lastTime) / 14400f;
                CommonFunction.SetText(txtState, 2130);
            }
            else
            {
                slider.value = (Data.Num - lastTime) / (float)Data.Num;
                CommonFunction.SetText(txtState, (h > 0 ? h.ToString("D2") + ":" : string.Empty) + m.ToString("D2") + ":" + s.ToString("D2"));//"后可领取"
            }

            if (count)
                lastTime--;
        }
        else if (lastTime == 0)
        {
            if (isCooling)//倒计时结束，定时器问题导致刷新有问题，需要强制刷新一下
            {
                isCooling = false;
                lastTime = -1;
            }
            // Shows the reward button for a finished task, or the accept button once a finished
            // cooldown has set lastTime to -1.
            RefreshState();
        }
    }

    private void ItemOnClick(UnityEngine.Object obj)
    {
    }

    private void RecvTaskOnClick(GameObject go)
    {
        MgrNewMain.instance.OnGetNetWebTimeStamp(dt => {
            var item = GameDataManager.PlayerTimeTasks.Get(Data.Id);
            // The end time is stored as server time plus Num seconds, and Refresh(dt) then derives
            // lastTime from that saved value.
            item.Time = dt + Data.Num;
            item.Cooling = false;
            lastTime = Data.Num;

            GameDataManager.SavePlayerTimeTasks();

            RefreshState();

            Refresh(dt);
        }, false);
    }

    private void RecvRewardOnClick(GameObject go)
    {  
        MgrNewMain.instance.OnGetNetWebTimeStamp(dt => {

            int[] rewards = ValueParseTool.ToInts(Data.Rewards, '|');
            for (int i = 0; i < rewards.Length; i++)
            {
                CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(rewards[i]));
            }

            var item = GameDataManager.PlayerTimeTasks.Get(Data.Id);
            item.Number--;
            item.Cooling = item.CheckCooling();
            // With Time cleared, Refresh finds no timer and shows the accept button unless the
            // cooldown below sets a new end time.
            item.Time = 0;

            isCooling = item.Cooling;
            lastTime = -1;

            BaseWndSingleton<WndTimerTask, WndTimerTaskMono>.Instance.UpdateTaskState(false, Data.Id);

            if (item.Cooling)
            {
                item.Time = dt + 14400;
                lastTime = 14400;//新任务领取时间

                // A limited task whose count is used up moves on to the table entry with the next
                // id, if one exists, and this row then shows that task.
                if (item.Limit && item.Number <= 0)
                {
                    var nextTask = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(item.Id + 1);
                    if (nextTask != null)
                    {
                        Data = nextTask;
                        item.ParseData(nextTask);
                    }
                }
            }

            GameDataManager.SavePlayerTimeTasks();

            RefreshState();

            Refresh(dt);
        }, false);
    }

}
