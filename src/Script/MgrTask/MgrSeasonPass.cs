/*
 * Runs a repeating season pass: a fixed-length season of task progress, points, levels and free or
 * paid level rewards, persisted as JSON in GameDataManager.SeasonPass. Game code reports progress
 * through the static Broadcast, which reaches Record via the "TaskRecord" event. Record feeds each
 * task's UpdateNum, but only after CheckOpen has found the player at or above the unlock level.
 * Init must run before anything touches Data: it restores or creates the season, then uses network
 * time to compute the end date, or to reset an expired season and arm a timer for the next check.
 * Claiming task rewards adds points, which CheckUpgrade converts into levels whose rewards
 * GetSeasonReward hands out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MgrSeasonPass : BaseMgrSingleton<MgrSeasonPass>
{
    const int StartDate = 1577808000; //赛季开始起时间
    const int DurationDays = 14; //一个赛季的时间
    /// <summary>
    /// Scratch state for one Record pass. isComplete is set when any task reaches Status 1.
    /// continuousOpen caches IsContinuousOpen, so that call, which can move LastOpenChest, runs at
    /// most once per event.
    /// </summary>
    bool isComplete;
    bool? continuousOpen;
    /// <summary>
    /// Unix epoch shifted into the device's local time, used to turn stored seconds into local
    /// DateTime values.
    /// </summary>
    static DateTime TimestampBgein = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

    [Serializable]
    public class SeasonTask
    {
        public int Id;
        public long Num;
        public int Status;

        /// <summary>
        /// Being a property, Data is not written by JsonUtility, so after deserialising, each task
        /// must call LoadData to reattach its TaskData.
        /// </summary>
        public TaskData Data { get; private set; }

        public SeasonTask(int _id)
        {
            Id = _id;
            LoadData();
        }

        public SeasonTask(TaskData _data)
        {
            Id = _data.Id;
            SetData(_data);
        }

        public void LoadData()
        {
            TaskData data = RefTaskList.Instance.Get(Id);
            if (data == null)
            {
                Debug.LogErrorFormat("任务{0}不存在", Id);
                return;
            }

            SetData(data);
        }

        SeasonTask SetData(TaskData _data)
        {
            Data = _data;
            return this;
        }

        public bool Contains(TaskType _type, string _condition)
        {
            if (IsNull())
                return false;

            // SkillToKill events also advance Kill tasks. An OpenChest_Total event counts toward
            // an OpenChest_Continuous task only when IsContinuousOpenOnce returns true.
            if (_type == TaskType.SkillToKill
                && (TaskType)Data.Type == TaskType.Kill)
                return true;

            if (_type == TaskType.OpenChest_Total
                && (TaskType)Data.Type == TaskType.OpenChest_Continuous
                && BaseMgrSingleton<MgrSeasonPass>.Instance.IsContinuousOpenOnce())
                return true;

            // Otherwise type and condition must both match; Broadcast turns a null condition into
            // an empty string, so an event without a condition matches only a task whose Condition
            // is empty.
            return (int)_type == Data.Type
                && Data.Condition.Equals(_condition);
        }

        public bool IsNull()
        {
            return Data == null;
        }

        public void UpdateNum(long _num)
        {
            if (Status > 0)
                return;

            Num += _num;
            // Progress is clamped to the target: with target 10 and Num 8, adding 5 gives 10 and
            // Status 1.
            if (Num >= Data.Num)
            {
                Num = Data.Num;
                Status = 1;
            }
        }

        public void Reset()
        {
            Num = 0;
            Status = 0;
        }
    }

    public enum TaskType
    {
        SkillCombine = 1, //技能合成
        SkillLearn = 2, //技能学习
        Reborn = 3, //转生
        AdPlay = 4, //观看广告
        EquipCombine = 5, //装备炼制
        EquipUpgrade = 6, //装备升级
        GetRing = 7, //获得戒指
        GetWeapon = 8, //获得武器
        GetArmor = 9, //获得护甲
        OpenChest_Continuous = 10, //连续开启宝箱
        Kill = 11, //击杀
        GetMoney_Total = 12, //累积金币
        OpenChest_Total = 13, //累积开启宝箱
        SkillTrigger = 14, //技能触发
        SkillToKill = 15, //技能击杀
    }

    public class SeasonPass
    {
        public int Lv;
        public int Point;
        public int SpecialIndex;
        public SeasonTask SpecialTask;
        public long LastOpenChest;
        public long EndDate;
        public bool UnLock;
        public List<int> FreeRcv = new List<int>();
        public List<int> RewardRcv = new List<int>();
        public List<SeasonTask> Tasks = new List<SeasonTask>();
    }

    /// <summary>
    /// 赛季数据
    /// </summary>
    public SeasonPass Data { get; private set; }
    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool UnLock { get { return Data.UnLock; } }
    /// <summary>
    /// 有效时间
    /// </summary>
    public DateTime ValidDate { get; private set; }

    /// <summary>
    /// Subscribes as soon as the singleton is constructed; Record still ignores events until
    /// CheckOpen sets isOpen.
    /// </summary>
    public MgrSeasonPass()
    {
        Messenger<TaskType, string, long>.AddListener("TaskRecord", Record);
    }

    /// <summary>
    /// 是否已经打开赛季
    /// </summary>
    public bool isOpen { get; private set; }
    /// <summary>
    /// 赛季解锁玩家等级
    /// </summary>
    public int UnlockLevel { get { return MgrNewMain.instance.Params.GetFuncLimit("SeasonPass"); } }

    public void CheckOpen()
    {
        if (UnlockLevel > GameDataManager.PlayerLevel)
        {
            isOpen = false;
            return;
        }

        isOpen = true;
        CheckSeasonRewardState();
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshSeasonPassState(isOpen);
    }

    public void Init()
    {
        string data = GameDataManager.SeasonPass;
        if (!String.IsNullOrEmpty(data))
        {
            Data = JsonUtility.FromJson<SeasonPass>(data);
            Data.SpecialTask.LoadData();
            foreach (SeasonTask task in Data.Tasks)
            {
                task.LoadData();
            }
        }
        else
        {
            //初始化
            ResetSeasonData();
        }

        //校验赛季结束时间以及赛季更替
        BaseMgrSingleton<NetworkTime>.Instance.GetNetworkTime((dt) =>
        {
            ValidDate = dt;
            // EndDate 0 marks a season whose end has not been computed yet; otherwise the stored
            // end is compared with network time.
            if (Data.EndDate == 0)
            {
                CheckEndDate();
            }
            else
            {
                CheckSeasonState();
            }
        }, true);
    }

    void ResetSeasonData()
    {
        Data = new SeasonPass();

        //初始化勇士之路
        SetSpecialTask(true);
        foreach (var info in RefTaskList.Instance.GetTasksByGroup(1))
        {
            if (!Data.Tasks.Exists(d => d.Id == info.Id))
            {
                Data.Tasks.Add(new SeasonTask(info.Id));
            }
        }
    }

    public void Save()
    {
        var data = JsonUtility.ToJson(Data);
        GameDataManager.SeasonPass = data;
    }

    /// <summary>
    /// 记录任务
    /// </summary>
    /// <param name="type"></param>
    /// <param name="condition"></param>
    /// <param name="num"></param>
    private void Record(TaskType type, string condition, long num)
    {
        if (!isOpen)
            return;

        isComplete = false;
        continuousOpen = null;
        // completeCount counts tasks at Status 1, finished but unclaimed, for the task red dot.
        int completeCount = 0;
        TryRecord(Data.SpecialTask, type, condition, num, ref isComplete);
        if (Data.SpecialTask.Status == 1)
            completeCount++;

        foreach (var info in Data.Tasks)
        {
            TryRecord(info, type, condition, num, ref isComplete);
            if (info.Status == 1)
                completeCount++;
        }

        //刷新红点，奖励界面需要刷新
        Messenger<int>.Broadcast("RefreshSeasonTask", completeCount);
        if (isComplete)
            Messenger.Broadcast("RefreshSeasonInfo");
    }

    private void TryRecord(SeasonTask task, TaskType type, string condition, long num, ref bool isComplate)
    {
        if (task == null || task.Status > 0)
            return;

        if (task.Contains(type, condition))
        {
            task.UpdateNum(num);
            Save();

            if (task.Status == 1)
                isComplate = true;
        }
    }

    public bool IsContinuousOpen()
    {
        // If GetDays reports 1, the result is true. A value of 0 leaves LastOpenChest untouched
        // and returns false. Any positive count moves LastOpenChest to the current network time,
        // so a gap of 2 or more returns false and starts counting from now.
        DateTime lastOpenDate = TimestampBgein.AddSeconds(Data.LastOpenChest);
        int days = BaseMgrSingleton<NetworkTime>.Instance.GetDays(lastOpenDate);
        if (days > 0)
        {
            Data.LastOpenChest = CommonFunction.GetIntTime(BaseMgrSingleton<NetworkTime>.Instance.NtpDateTime);
        }

        return days == 1;
    }

    private bool IsContinuousOpenOnce()
    {
        if (!continuousOpen.HasValue)
            continuousOpen = IsContinuousOpen();
        return continuousOpen.Value;
    }

    public static void Broadcast(TaskType type, string condition = null, long num = 1)
    {
        Messenger<TaskType, string, long>.Broadcast("TaskRecord", type, condition == null ? string.Empty : condition, num);
    }

    /// <summary>
    /// 校验赛季状态
    /// </summary>
    void CheckSeasonState()
    {
        if (!BaseMgrSingleton<NetworkTime>.Instance.IsConnected())
        {
            return;
        }

        var ntpTimestamp = CommonFunction.GetIntTime(BaseMgrSingleton<NetworkTime>.Instance.NtpDateTime);
        // Expired seasons are reset immediately. Otherwise a single timer named "CheckSeasonState"
        // fires after the remaining seconds and reruns this check; for example, EndDate 1000 and
        // now 400 gives 600.
        if (Data.EndDate < ntpTimestamp)
        {
            ResetData();
        }
        else
        {
            // Timer work is dispatched through MgrNewMain, and the old timer is deleted first so
            // repeated checks do not stack timers.
            MgrNewMain.instance.Dispatch(() =>
            {
                Timer.DelTimer("CheckSeasonState");
                Timer.AddTimer(Data.EndDate - ntpTimestamp, "CheckSeasonState", false, false).OnCompleted(CheckSeasonState);
            });
        }
    }

    //赛季红点
    public void CheckSeasonRewardState()
    {
        if (!isOpen)
        {
            return;
        }

        int count = 0;
        // Levels 0 through Lv inclusive are counted. Example: Lv 2, FreeRcv {0}, unlocked and
        // RewardRcv empty gives 2 free plus 3 paid, so the red dot shows "5".
        for (int i = 0; i <= Data.Lv; i++)
        {
            if (!Data.FreeRcv.Contains(i))
            {
                count++;
            }

            if (UnLock && !Data.RewardRcv.Contains(i))
            {
                count++;
            }
        }

        Messenger<string>.Broadcast("RefreshRedDot_SEASONPASS", count > 0 ? count.ToString() : string.Empty);

        int taskCount = 0;
        if (Data.SpecialTask.Status == 1)
            taskCount++;

        foreach (var info in Data.Tasks)
        {
            if (info.Status == 1)
                taskCount++;
        }
        Messenger<int>.Broadcast("RefreshSeasonTask", taskCount);
    }

    /// <summary>
    /// 重置赛季
    /// </summary>
    private void ResetData()
    {
        ResetSeasonData();
        CheckEndDate();
        MgrNewMain.instance.Dispatch(() =>
        {
            Messenger.Broadcast("RefreshSeasonInfo");
            Messenger.Broadcast("RefreshSeasonReward");
            Messenger<int>.Broadcast("RefreshSeasonTask", 0);
            Messenger<string>.Broadcast("RefreshRedDot_SEASONPASS", "1");
        });
    }

    /// <summary>
    /// 计算赛季结束时间
    /// </summary>
    private void CheckEndDate()
    {
        // Worked through: a timestamp of 100000 gives 128800 % 86400 = 42400, so 100000 - 42400 +
        // 28800 = 86400; a timestamp of 60000 also gives 86400.
        int timestamp = CommonFunction.GetIntTime(BaseMgrSingleton<NetworkTime>.Instance.NtpDateTime);
        timestamp = timestamp - ((timestamp + 28800) % 86400) + 28800;

        // Whole days since StartDate modulo DurationDays is the day within the current season.
        // With 30 days elapsed that is 2, so the date steps back 2 days and 8 hours, and the end
        // is 14 days later.
        var seasonTimestamp = (Mathf.CeilToInt((timestamp - StartDate) / 86400)) % DurationDays;
        DateTime date = TimestampBgein.AddSeconds(timestamp).AddDays(-seasonTimestamp).AddHours(-8);
        var endDate = date.AddDays(DurationDays);
        Data.EndDate = CommonFunction.GetIntTime(endDate);
    }

    /// <summary>
    /// 轮询勇士之路任务
    /// </summary>
    /// <param name="reset"></param>
    private void SetSpecialTask(bool reset = false)
    {
        if (reset)
        {
            Data.SpecialIndex = 0;
        }
        else
        {
            Data.SpecialIndex++;
        }

        var taskList = RefTaskList.Instance.GetTasksByGroup(2);
        if (Data.SpecialIndex < taskList.Count)
        {
            Data.SpecialTask = new SeasonTask(taskList[Data.SpecialIndex]);
        }
        else
        {
            // Once the ordered list runs out, the next task is random and excludes the one just
            // finished; with three tasks and SpecialIndex 3, one of the other two is chosen.
            taskList.RemoveAll(t => t.Id == Data.SpecialTask.Id);
            Data.SpecialTask = new SeasonTask(taskList[RandomTool.Range(0, taskList.Count)]);
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="adv"></param>
    public void GetSeasonReward(int lv, bool adv)
    {
        if (lv > Data.Lv)
            return;

        SeasonPassData seasonData = RefSeasonPassList.Instance.Get(lv);
        if (seasonData == null)
            return;

        // adv picks the paid track, which records into RewardRcv and grants Reward; otherwise the
        // claim goes to FreeRcv and FreeReward.
        if (adv)
            Data.RewardRcv.Add(seasonData.ID);
        else
            Data.FreeRcv.Add(seasonData.ID);

        CommonFunction.AddNewReward(RefRewardList.Instance.Get(adv ? seasonData.Reward : seasonData.FreeReward), 1f);
        CheckSeasonRewardState();
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="id"></param>
    public void GetTaskReward(int id)
    {
        // Old points and level are captured before claiming, so the slider event carries before
        // and after values as {oldPoint, newPoint, oldLv, newLv}.
        int point = Data.Point;
        int lv = Data.Lv;

        if (id == Data.SpecialTask.Id)
        {
            GetTaskReward(Data.SpecialTask);
            SetSpecialTask(false);
        }
        else
        {
            foreach (var info in Data.Tasks)
            {
                if (id == info.Id)
                {
                    GetTaskReward(info);
                    break;
                }
            }
        }

        Save();
        Messenger.Broadcast("RefreshSeasonInfo");
        Messenger<int[]>.Broadcast("UpdateSeasonLevelSlider", new[] { point, Data.Point, lv, Data.Lv });
    }

    private void GetTaskReward(SeasonTask task)
    {
        // Only Status 1 tasks pay out, and marking them 2 stops a second claim.
        if (task.Status != 1)
            return;

        task.Status = 2;
        Data.Point += task.Data.RewardPoints;
        EventReportManager.Ins.Report(ReportType.Quest_FinishCount, "1");
        if (CheckUpgrade())
        {
            EventReportManager.Ins.Report(ReportType.Pass_Level, Data.Lv);
            CheckSeasonRewardState();
        }
    }

    private bool CheckUpgrade()
    {
        // Recurses to cross several levels from one claim. For example, Lv 1 with 250 points,
        // where level 2 costs 100 and level 3 costs 200, ends at Lv 2 with 150 points. Returns
        // true if at least one level was gained.
        SeasonPassData levelData = RefSeasonPassList.Instance.Get(Data.Lv + 1);
        if (levelData != null && Data.Point >= levelData.Points)
        {
            Data.Lv++;
            Data.Point -= levelData.Points;
            CheckUpgrade();
            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否已领取
    /// </summary>
    /// <param name="id"></param>
    /// <param name="adv"></param>
    /// <returns></returns>
    public bool IsRewardRecved(int id, bool adv)
    {
        if (adv)
            return Data.RewardRcv.Contains(id);
        else
            return Data.FreeRcv.Contains(id);
    }

    /// <summary>
    /// 付费解锁赛季
    /// </summary>
    public void PurchaseForUnLock()
    {
        Data.UnLock = true;
        Save();
        Messenger.Broadcast("UnlockSeason");
        Messenger.Broadcast("RefreshSeasonReward");
        CheckSeasonRewardState();
        EventReportManager.Ins.Report(ReportType.Pass_Purchase, "Game");
    }
}
