/*
 * Builds and refreshes the player's local save data when the game logs in. Init creates the
 * reference-data manager if needed and starts its load with a callback. Login then creates a fresh
 * profile through OnInitData and OnInitTaskData only when no PlayerID is stored, reports the user,
 * starts the season pass and fires the success callback. OnRefreshLogin and OnRefreshAddNum keep
 * the login date and the running counters, and pass the counters on to MgrNewMain. All of this
 * state is read and written through static GameDataManager properties.
 */
using System;
using UnityEngine;

/// <summary>
/// 初始化登陆数据
/// </summary>
public class MgrGameDataLogin
{
    public enum LoginPlatform
    {
        Tourist,//游客
        WeChat,//微信
        QQ,//qq
    }


    /// <summary>
    /// Static, so it is shared by every caller; it decides which branch DeviceUniqueId takes. The
    /// default is Tourist.
    /// </summary>
    public static LoginPlatform loginPlatform = LoginPlatform.Tourist;

    /// <summary>
    /// Computed on each read from SystemInfo.deviceUniqueIdentifier. In the Windows editor "editor"
    /// is added to the end, so an editor profile gets a different ID from a device ID.
    /// </summary>
    public static string DeviceUniqueId
    {
        get
        {
            string deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                deviceUniqueIdentifier = deviceUniqueIdentifier + "editor";
            }

            if (MgrGameDataLogin.loginPlatform == LoginPlatform.WeChat)
            {
                string str = "NONE";
                if (str != "NONE")
                {
                    deviceUniqueIdentifier = str;
                }
                else
                {
                    Debug.LogError("选择微信平台却未获取openid，请检查！");
                }
            }
            else if (MgrGameDataLogin.loginPlatform == LoginPlatform.QQ)
            {
                string str = "NONE";
                if (str != "NONE")
                {
                    deviceUniqueIdentifier = str;
                }
                else
                {
                    Debug.LogError("选择qq平台却未获取openid，请检查！");
                }
            }

            return deviceUniqueIdentifier;
        }
    }

    public static MgrGameDataLogin Instance;

    public Action loginSuccess;

    /// <summary>
    /// Creates MgrRefData only when none exists, then calls Init before StartLoad2, which receives
    /// _ac. It also clears loginSuccess, so no callback from an earlier Login is kept.
    /// </summary>
    public void Init(Action _ac)
    {
        if (MgrRefData.Instance == null)
        {
            MgrRefData.Instance = new MgrRefData();
        }

        MgrRefData.Instance.Init();
        MgrRefData.Instance.StartLoad2(_ac);
        loginSuccess = null;
    }

    /// <summary> 登录游戏 </summary>
    public void Login(Action _action)
    {
        // Runs before the PlayerID check below, so when a retry is flagged, that check sees the
        // data left after CleanAllKey. The flag is reset to 0 so the keys are cleared only once.
        if (GameDataManager.RetryInitData == 1)
        {
            GameDataManager.CleanAllKey();
            GameDataManager.RetryInitData = 0;
        }

        loginSuccess = _action;
        // A stored PlayerID means a returning player, so the default profile is written and the
        // level is reported only the first time. ReportUser runs on every login.
        if (string.IsNullOrEmpty(GameDataManager.PlayerID))
        {
            OnInitData();
            EventReportManager.ins.ReportLevel(GameDataManager.PlayerLevel);
        }

        EventReportManager.ins.ReportUser(GameDataManager.PlayerID);
        BaseMgrSingleton<MgrSeasonPass>.Instance.Init();
        // Invoke is called directly, so _action must not be null.
        loginSuccess.Invoke();
    }

    /// <summary> 刷新登录数据 </summary>
    public void OnRefreshLogin()
    {
        // A value of 0 means no date has been stored yet, which is the value OnInitData writes. In
        // that case today's date is stored and the method returns.
        if (GameDataManager.SystemLoginDate == 0)
        {
            GameDataManager.SystemLoginDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            return;
        }

        // Dates are stored as yyyyMMdd integers, so a later day is always a larger number. Because
        // of this test the stored date only moves forward and never goes back to an earlier clock
        // date.
        if (int.Parse(DateTime.Now.ToString("yyyyMMdd")) > GameDataManager.SystemLoginDate)
        {
            GameDataManager.SystemLoginDate = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
        }
    }

    /// <summary> 获取角色数据 </summary>
    public void Http_GetPlayerData()
    {
        MgrNewMain.instance.OnGetPlayerData();
    }

    /// <summary> 初始化任务完成度 </summary>
    public void OnInitRefreshTasks()
    {
    }

    /// <summary> 数据累计 </summary>
    public void OnRefreshAddNum(int _currType, int _currCount)
    {
        // Type 1 replaces the login count with _currCount and also sends SystemLoginDate as record
        // 6. Types 2 to 4 add _currCount to a running total and send the new total. For example,
        // with PlayerBattleNum at 7, a call with (2, 1) stores 8 and sends record 2 as 8. Type 5
        // and unknown types change nothing.
        switch (_currType)
        {
            case 1:
                GameDataManager.PlayerLoginNum = _currCount;
                MgrNewMain.instance.OnUpdatePlayerRecordsData(1,
                    GameDataManager.PlayerLoginNum);
                MgrNewMain.instance.OnUpdatePlayerRecordsData(6,
                    GameDataManager.SystemLoginDate);
                break;

            case 2:
                GameDataManager.PlayerBattleNum += _currCount;
                MgrNewMain.instance.OnUpdatePlayerRecordsData(2, GameDataManager.PlayerBattleNum);
                break;

            case 3:
                GameDataManager.PlayerKillsNum += _currCount;
                MgrNewMain.instance.OnUpdatePlayerRecordsData(3, GameDataManager.PlayerKillsNum);
                break;

            case 4:
                GameDataManager.PlayerOnesNum += _currCount;
                MgrNewMain.instance.OnUpdatePlayerRecordsData(4,
                    GameDataManager.PlayerOnesNum);
                break;
            case 5:
                break;
        }
    }

    private void AddRewardNewInfo(string _rewardType, string _rewardId)
    {
    }

    /// <summary> 初始化游戏数据 </summary>
    void OnInitData()
    {
        // Writing PlayerID here is what makes later Login calls skip this method.
        GameDataManager.PlayerID = DeviceUniqueId;
        GameDataManager.IsTempData = 1;
        GameDataManager.PlayerCurrencyCT = 0;
        GameDataManager.PlayerCurrencyGD = 1000;
        JsonValue dataJV = JsonValue.Object();
        dataJV.Add("Level", 1);
        dataJV.Add("Exp", 0);
        GameDataManager.PlayerLevelUpData = JsonUtilityPlus.ToString(dataJV);
        JsonValue dataModelJV = JsonValue.Object();
        dataModelJV.Add("1", 1);
        GameDataManager.PlayerModelData = JsonUtilityPlus.ToString(dataModelJV);
        JsonValue dataEquipJV = JsonValue.Object();
        // PlayerEquipData is reset to an empty object before the two AddNewEquip calls.
        // dataEquipJV is kept separately and later saved to PlayerEquips.
        GameDataManager.PlayerEquipData = JsonUtilityPlus.ToString(JsonValue.Object());
        string num = "1";

        // Each slot key maps to the same string that is passed as the first argument to
        // AddNewEquip in the next call.
        dataEquipJV.Add($"{EquipType.SubWeapon}_1", num);
        CommonFunction.AddNewEquip("1", "10001", 1, false);
        num = "2";
        dataEquipJV.Add($"{EquipType.Weapon}_1", num);
        CommonFunction.AddNewEquip("2", "20004", 1, false);
        GameDataManager.PlayerEquips = JsonUtilityPlus.ToString(dataEquipJV);
        // The items start from the value already stored in PlayerItems, not from an empty object,
        // and one entry is then added.
        JsonValue dataPropJV = JsonUtilityPlus.ToObject(GameDataManager.PlayerItems);
        dataPropJV.Add("3001", 136);
        GameDataManager.PlayerItems = JsonUtilityPlus.ToString(dataPropJV);


        GameDataManager.CurrentLevel = 1;
        GameDataManager.PlayerLastIncomeTimeStamp = 0;
        GameDataManager.PlayerMaxModelId = 1;
        GameDataManager.PlayerCurrModelId = 1;
        GameDataManager.PlayerRank = 0;
        GameDataManager.MaxRankLevel = 1;
        GameDataManager.SystemRegisterDate = CommonFunction.GetLongTime(DateTime.Now);
        // Set to 0 so that the next OnRefreshLogin stores today's date.
        GameDataManager.SystemLoginDate = 0;
        GameDataManager.SystemLoginNum = 0;
        GameDataManager.SystemAdsRewardDate = 0;
        GameDataManager.PlayerRecordsMax = "";
        GameDataManager.PlayerAliveTimeMax = "0";
        GameDataManager.PlayerRecordsCount = 3;
        // Reads MgrNewMain.instance, so that instance must exist before Login runs for a new
        // player.
        GameDataManager.PlayerAdsRewardCount = MgrNewMain.instance.Params.LotteryAdsTimes;
        GameDataManager.PlayerAdsRewardTime = 0;
        GameDataManager.PlayerNickname = "Player" + CommonFunction.GetRandomString2(4);
        GameDataManager.SystemLanguage = CommonFunction.GetDeviceLanguage();
        GameDataManager.SystemGiftBuyTime1 = 0;
        GameDataManager.SystemGiftBuyTime2 = 0;
        GameDataManager.SystemGiftBuyTime3 = 0;
        GameDataManager.BattleWinningStreak = 0;
        GameDataManager.BattleLevel = 0;
        GameDataManager.PlayerDaliyAdsNum = 0;
        GameDataManager.PlayerDaliySynthesisNum = 0;
        OnInitTaskData();
    }

    /// <summary>
    /// Builds one JSON object per task group, keyed by task Id string. Entries from the Frames
    /// group carry TaskDate and are saved to PlayerDaliyTasks. Entries from the Achievement group
    /// carry no TaskDate and are saved to PlayerTasks. A group with no tasks is saved as an empty
    /// object.
    /// </summary>
    private void OnInitTaskData()
    {
        JsonValue dataJV = JsonValue.Object();
        var famesTaskData = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup((int)EMissionGroup.Frames);
        if (famesTaskData.Count > 0)
        {
            for (int i = 0; i < famesTaskData.Count; i++)
            {
                TaskData data = famesTaskData[i];
                JsonValue item = JsonValue.Object();
                item.Add("TaskId", data.Id.ToString());
                item.Add("TaskDate", 0);
                item.Add("TaskStatus", 0);
                dataJV.Add(data.Id.ToString(), item);
            }
        }

        GameDataManager.PlayerDaliyTasks = JsonUtilityPlus.ToString(dataJV);
        JsonValue dataTJV = JsonValue.Object();
        var achTaskData = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup((int)EMissionGroup.Achievement);
        if (achTaskData.Count > 0)
        {
            for (int i = 0; i < achTaskData.Count; i++)
            {
                TaskData data = achTaskData[i];
                JsonValue item = JsonValue.Object();
                item.Add("TaskId", data.Id.ToString());
                item.Add("TaskStatus", 0);
                dataTJV.Add(data.Id.ToString(), item);
            }
        }

        GameDataManager.PlayerTasks = JsonUtilityPlus.ToString(dataTJV);
    }

    /// <summary> 刷新相关任务数据 </summary>
    public void OnRefreshTaskData(int _taskType, int _taskParam, int _count)
    {
    }
}
