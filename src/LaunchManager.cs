/*
 * Persistent singleton that runs the match lifecycle. GameStartButton spends energy and then
 * chains through CreateRoomWithMyOptions, OnCreatedRoom and OnJoinedRoom, which write the local
 * player's data into the room properties. Each frame GameStateUpdate advances the room state; for
 * the master client in a Blate room it calls StartLevel, which stamps the map name and start time
 * on the room and calls EnterGameRoom to load the Fight scene. A string-named coroutine drives the
 * in-match countdown. A scene-load hook fires the armed game-over callback when build index 0
 * loads. CalculateFightTask merges task progress by TaskType.
 */
using GCenter;
using GCenter.Pun;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaunchManager : MonoBehaviour
{
    /// <summary>
    /// The surviving singleton; Awake destroys any later copy.
    /// </summary>
    public static LaunchManager instance;
    public static int nowLevel;
    public static int _gameStartTime;
    public GameObject GuidePlane;
    [HideInInspector] public GameRoomState gameRoomState = GameRoomState.None;
    [HideInInspector] public int gameRoomCanReviveForAdsNum = 3;
    [HideInInspector] public int CaptureFlagCount = 4;
    public int WaittingEnterRoomTime = 20;
    public int GameTimeSet = 30;
    /// <summary>
    /// Seconds spent since gameRoomState left None; OnLeftRoom resets it to 0.
    /// </summary>
    private float gameStateTimeCounter = 0f;
    private Action joinRandomFailedAction;

    public Action joinTargetFailedAction;
    public Action joinTargetSuccessedAction;
    private string TargetMapName = string.Empty;

    //----------------游戏中用到的变量----------------
    [HideInInspector] public TextMeshProUGUI timeText;
    [HideInInspector] public TextMeshProUGUI countDownText;
    [HideInInspector] public int gameTimeInt = 30;
    [HideInInspector] public float gameTimeFloat = 30;

    /// <summary>
    /// 游戏版本
    /// </summary>
    public const string _gameVersion = "1";
    private Action GameOverDelegate;

    /// <summary>
    /// 只读模式（用于抓取修改元素数据的标识）
    /// </summary>
    public bool _isReadOnly = false;

    [HideInInspector] public List<PlayerPrivateData> allPlayerDataList = new List<PlayerPrivateData>();
    /// <summary>
    /// Fight task progress grouped by TaskType; CalculateFightTask merges entries here.
    /// </summary>
    public Dictionary<TaskType, List<FightTaskInfoBase>> _fightTaskManager = new Dictionary<TaskType, List<FightTaskInfoBase>>();

    /// <summary>
    /// 道具作弊计数器
    /// </summary>
    private float _cheatCount = 3;

    private float _curCheatCount = 0f;
    private float _nextCheckTime = 0f;

    [HideInInspector] public bool onReconnect = false;
    /// <summary>
    /// Coroutines are started and stopped by this name, so it must match the gameTimeCountDown
    /// method exactly or StartCoroutine finds nothing to run.
    /// </summary>
    public const string Method_GameTimeCountDown = "gameTimeCountDown";

    /// <summary>
    /// Duplicates are destroyed and return before subscribing to sceneLoaded, so only the singleton
    /// instance receives scene callbacks.
    /// </summary>
    private void Awake()
    {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// 开始游戏倒计时
    /// </summary>
    public void BeginGameTimeCountDown(TextMeshProUGUI tText, TextMeshProUGUI cdText)
    {
        this._nextCheckTime = 0;
        this._curCheatCount = 0;

        gameTimeInt = _gameStartTime + GameTimeSet - GameDataManager.LocalServerTime;
        gameTimeInt = 9999;
        DebugGame.Log("游戏开始时间：" + _gameStartTime + "，当前时间：" + GameDataManager.LocalServerTime + "，剩余时间：" + gameTimeInt, DebugColor.Blue);
        timeText = tText;
        countDownText = cdText;
        if (GameDataManager.IsOpenGuide)//新手引导中战斗时间无限延长
        {
            gameTimeInt = 9999;
        }
        // Stopping by name first keeps a restart from running two countdowns at once.
        // StopCoroutine(string) only affects coroutines started with a string.
        base.StopCoroutine(Method_GameTimeCountDown);
        base.StartCoroutine(Method_GameTimeCountDown);
    }

    /// <summary>
    /// The float clock starts one above gameTimeInt so the first floor matches the current value.
    /// With 30, it starts at 31, floors to 30 on the first frames, and reports 29 once a full
    /// second has passed. GameModeCountDownEverySec runs only when the whole second changes,
    /// including the final 0. The loop tests after yielding, so it always runs at least one frame.
    /// </summary>
    private IEnumerator gameTimeCountDown()
    {
        allPlayerDataList.Clear();
        gameTimeFloat = gameTimeInt + 1;//这里数据层比表现层多1
        do
        {
            yield return new WaitForEndOfFrame();
            gameTimeFloat -= Time.deltaTime;
            int newInt = Mathf.FloorToInt(gameTimeFloat);
            if (this.gameTimeInt != newInt)
            {
                this.gameTimeInt = newInt;
                GameModeManager.Instance.GameModeCountDownEverySec(this.gameTimeInt);
            }
        }
        while (gameTimeInt > 0);
    }

    /// <summary>
    /// Formats the seconds as mm:ss, so 125 shows "02:05". From 5 seconds down it also reveals the
    /// countdown label and writes the bare number; this method only ever shows that label.
    /// </summary>
    public void ShowTime()
    {
        int minute = this.gameTimeInt / 60;
        int second = this.gameTimeInt % 60;
        string timeStr = minute.ToString("D2") + ":" + second.ToString("D2");
        this.timeText.text = timeStr;
        if (this.gameTimeInt <= 5)
        {
            if (!this.countDownText.gameObject.activeSelf)
            {
                this.countDownText.gameObject.SetActive(true);
            }
            this.countDownText.text = this.gameTimeInt.ToString();
        }
    }

    /// <summary>
    /// Ignored unless the room state is None, so a start is not taken twice. The energy cost is 5
    /// when HandGuideLevel is at least 5 and castEnergy is true, otherwise 0. The room setup inside
    /// the delegate runs when ProcessingPlayerEnergy invokes it.
    /// </summary>
    public void GameStartButton(RoomType type, bool castEnergy = true)
    {
        if (this.gameRoomState != GameRoomState.None)
        {
            return;
        }
        CommonFunction.ProcessingPlayerEnergy(
            GameDataManager.HandGuideLevel >= 5 && castEnergy ? 5 : 0,
            false,
            delegate ()
            {
                GameDataManager.RoomType = type;
                BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnShowAds(false);
                gameRoomState = GameRoomState.WaitingPlayer;
                BaseMgrSingleton<MgrNewUI>.Instance.ClearBaseWnd();
                CreateRoomWithMyOptions(type);
            });
    }

    /// <summary>
    /// Goes straight on to OnCreatedRoom and then OnJoinedRoom, all within this call.
    /// </summary>
    public void CreateRoomWithMyOptions(RoomType roomType)
    {
        OnCreatedRoom();
    }

    /// <summary>
    /// For Blate rooms this publishes the local player under the "ID_" key that StartLevel later
    /// scans, with a skill of 0, empty runes, ping 0 and team 1. It also sets a "Partner_" key to
    /// "0". Other room types only have their state set.
    /// </summary>
    public void OnJoinedRoom()
    {
        gameRoomState = GameRoomState.WaitingPlayer;
        DebugGame.Log("加入房间成功！", DebugColor.Cyan);
        switch (GameDataManager.RoomType)
        {
            case RoomType.BlateEndless:
            case RoomType.BlateSolo:
                LoadingCanvas.Instance.OnOpen();
                int modelId = GameDataManager.PlayerCurrModelId;
                SendPPDataToRoomData(GameDataManager.PlayerID, GameDataManager.PlayerNickname, GameDataManager.RankLevel, false, modelId, 0, "", "", "", 0, 1);
                GCenterNetwork.CurrentRoom.SetJson("Partner_" + GameDataManager.PlayerID, "0");
                break;
        }
    }


    public void OnCreatedRoom()
    {
        OnJoinedRoom();
    }

    /// <summary>
    /// Returns to None, which also stops GameStateUpdate, and halts the countdown coroutine by
    /// name.
    /// </summary>
    public void OnLeftRoom()
    {
        DebugGame.Log("离开房间了", DebugColor.Blue);
        this.gameRoomState = GameRoomState.None;
        gameStateTimeCounter = 0;
        base.StopCoroutine(Method_GameTimeCountDown);
        this.TargetMapName = string.Empty;
    }


    private void Update()
    {
        GameStateUpdate();
    }

    /// <summary>
    /// While any state other than None is active, the counter advances and the wait window shows
    /// whole seconds. For the master client in WaitingPlayer, the first frame that crosses a whole
    /// second moves a Blate room to PrepareData and starts the level: the counter going from 0.98
    /// to 1.01 gives oldInt 0 and newInt 1. That state change means the 30-second leave check below
    /// applies only while the room is still waiting.
    /// </summary>
    private void GameStateUpdate()
    {
        if (this.gameRoomState != GameRoomState.None)
        {
            int oldInt = (int)this.gameStateTimeCounter;
            this.gameStateTimeCounter += Time.deltaTime;
            int newInt = (int)this.gameStateTimeCounter;
            BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.SetTextInfo(newInt.ToString());
            if (this.gameRoomState == GameRoomState.WaitingPlayer && GCenterNetwork.IsMasterClient == true)
            {//如果是服务端，玩家等待玩家通常是等待客户端通知准备好开始游戏还是等待
                if (oldInt != newInt)
                {
                    DebugGame.Log("房主等待玩家加入" + newInt + "秒", DebugColor.Green);
                    switch (GameDataManager.RoomType)
                    {
                        case RoomType.BlateEndless:
                        case RoomType.BlateSolo:
                            this.gameRoomState = GameRoomState.PrepareData;
                            StartLevel();
                            break;
                    }
                }
                if (gameStateTimeCounter > 30f)
                {
                    if (GCenterNetwork.InRoom)
                    {
                        GCenterNetwork.LeaveRoom();
                    }
                    this.gameRoomState = GameRoomState.None;
                }
            }
        }
    }

    /// <summary>
    /// Skipped while reconnecting. Only properties whose keys start with "ID_" become
    /// PlayerPrivateData; every key needs at least three characters for the Substring call.
    /// </summary>
    public void StartLevel()
    {
        if (instance.onReconnect == false)
        {
            Dictionary<string, string> hashTable = GCenterNetwork.CurrentRoom.CustomProperties;
            DebugGame.Log("熔岩乱斗房间数据哈希表个数=" + hashTable.Count, DebugColor.Orange);
            List<PlayerPrivateData> allPlayer = new List<PlayerPrivateData>();
            foreach (var item in hashTable)
            {
                if (item.Key.ToString().Substring(0, 3) == "ID_")
                {

                    if (item.Value != null)
                    {
                        var data = new PlayerPrivateData(JsonUtilityPlus.ToObjectFromJS(item.Value.ToString()));
                        allPlayer.Add(data);
                    }
                }
            }
            // The map name and start time are written to the room first, because EnterGameRoom
            // reads both back from the room properties.
            RoomDataExtensions.SetRoomMapName(GCenterNetwork.CurrentRoom, TargetMapName);
            RoomDataExtensions.SetRoomStartTime(GCenterNetwork.CurrentRoom, GameDataManager.LocalServerTime);
            EnterGameRoom();
        }
    }

    public void EnterGameRoom()
    {
        this.gameRoomState = GameRoomState.EnterGame;
        DebugGame.Log("准备进入游戏场景！！", DebugColor.Red);
        // _gameStartTime feeds the remaining-time calculation in BeginGameTimeCountDown.
        _gameStartTime = RoomDataExtensions.GetRoomStartTime(GCenterNetwork.CurrentRoom);
        TargetMapName = RoomDataExtensions.GetRoomMapName(GCenterNetwork.CurrentRoom);
        switch (GameDataManager.RoomType)
        {
            case RoomType.BlateEndless:
            case RoomType.BlateSolo:
                GameDataManager.GameTime = Time.realtimeSinceStartup;
                base.StartCoroutine(GCenterNetwork.LoadLevel("Fight"));
                break;
            default:
                Debug.LogError("加载房间类型出错！");
                break;
        }
    }

    /// <summary>
    /// Arms a one-shot callback: CalledOnLevelWasLoaded invokes it when build index 0 loads and
    /// then clears it.
    /// </summary>
    public void SetGameOverDelegate()
    {
        GameOverDelegate = new Action(GameOverCallBack);
    }

    public void ClearGameOverDelegate()
    {
        GameOverDelegate = null;
    }

    float transValue;

    /// <summary>
    /// Re-registers itself every 0.1 s and adds 0.1 each time until transValue reaches 1, which is
    /// roughly ten ticks from 0. transValue is never reset here.
    /// </summary>
    private void RefreshUpdateTrans()
    {
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIChangeScenceRefreshPlayInfo, new TimeDelegateItem.DelegateMethod(() =>
        {
            transValue += 0.1f;
            if (transValue < 1)
            {
                RefreshUpdateTrans();
            }
        }
        ), 0.1f, false);
    }

    /// <summary>
    /// 游戏结束回调
    /// </summary>
    private void GameOverCallBack()
    {
        DebugGame.Log("执行游戏结束回调", DebugColor.Cyan);
        this.StopCoroutine(LaunchManager.Method_WaitingForMainInitCallBack);
        this.StartCoroutine(LaunchManager.Method_WaitingForMainInitCallBack);
    }

    public const string Method_WaitingForMainInitCallBack = "WaitingForMainInitCallBack";

    /// <summary>
    /// Polls each frame until the UI manager reports InitDown, then refreshes rank data for Blate
    /// rooms only.
    /// </summary>
    IEnumerator WaitingForMainInitCallBack()
    {
        while (!BaseMgrSingleton<MgrNewUI>.Instance.InitDown)
        {
            yield return new WaitForEndOfFrame();
        }
        if ((GameDataManager.RoomType == RoomType.BlateSolo || GameDataManager.RoomType == RoomType.BlateEndless))
        {
            MgrNewMain.instance.OnUpdatePlayerRankData();
        }
    }

    public bool HadBattleBuffFormAds = false;

    /// <summary>
    /// Builds the player record with one skill id and three rune ids. When needSend is true, it
    /// stores the JSON under "ID_" plus the player id, the prefix StartLevel looks for; without a
    /// current room it only logs. The record is returned in every case.
    /// </summary>
    public PlayerPrivateData SendPPDataToRoomData(string _playerID, string _nickName, int worldRankScore, bool isRobot, int modelId, int _skillId, string _runeSkillId1, string _runeSkillId2, string _runeSkillId3, int _ping, int teamId, bool needSend = true)
    {
        PlayerPrivateData _pPData = new PlayerPrivateData();
        _pPData.PlayerID = _playerID;
        _pPData.NickName = _nickName;
        _pPData.isRobot = isRobot;
        _pPData.ModelId = modelId;
        _pPData.TeamID = teamId;
        _pPData.SkillIDList.Add(_skillId);
        _pPData.RuneSkillIDList.Add(_runeSkillId1);
        _pPData.RuneSkillIDList.Add(_runeSkillId2);
        _pPData.RuneSkillIDList.Add(_runeSkillId3);
        if (needSend)
        {
            string jsStr = JsonUtilityPlus.ToStringForJS(_pPData.ToJson());
            if (GCenterNetwork.CurrentRoom != null)
            {
                GCenterNetwork.CurrentRoom.SetJson("ID_" + _playerID, jsStr);
            }
            DebugGame.Log("存储房间Json数据：" + jsStr, DebugColor.Orange);
        }
        return _pPData;
    }

    /// <summary>
    /// The first task of a type creates that type's list. Otherwise every existing entry whose
    /// CheckCondition accepts info gets info.Count added, so more than one entry can grow: an entry
    /// at 2 that matches an info with count 3 becomes 5. If nothing matches, info is appended as a
    /// new entry.
    /// </summary>
    public void CalculateFightTask(FightTaskInfoBase info)
    {
        List<FightTaskInfoBase> tempList;
        if (!_fightTaskManager.ContainsKey(info.TaskType))
        {
            tempList = new List<FightTaskInfoBase>();
            tempList.Add(info);
            _fightTaskManager.Add(info.TaskType, tempList);
        }
        else
        {
            tempList = _fightTaskManager[info.TaskType];
            int count = tempList.Count;
            bool findExit = false;
            for (int i = 0; i < count; i++)
            {
                var temp = tempList[i];
                if (temp.CheckCondition(info))
                {
                    findExit = true;
                    temp.Count += info.Count;
                }
            }

            if (!findExit)
            {
                tempList.Add(info);
            }
        }
    }

    /// <summary>
    /// level is the scene's build index; index 0 re-enables the main UI listener and fires the
    /// pending game-over callback once.
    /// </summary>
    void CalledOnLevelWasLoaded(int level)
    {
        nowLevel = level;
        DebugGame.Log("nowLevel=" + level, DebugColor.Null);
        if (level == 0)
        {
            MgrNewMain.instance.wndMono.UIListener.enabled = true;
            if (GameOverDelegate != null)
            {
                GameOverDelegate();
                ClearGameOverDelegate();
            }
        }
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode loadingMode)
    {
        DebugGame.Log("加载场景完成：" + scene.name, DebugColor.Green);
        CalledOnLevelWasLoaded(scene.buildIndex);
    }

    /// <summary>
    /// Removes the handler Awake added, so a disabled object no longer reacts to scene loads.
    /// </summary>
    public void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
