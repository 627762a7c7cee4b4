/*
 * Runs the main scene. In Awake, the first instance becomes the static instance, loads the global
 * parameters and initializes the scroll panel. In Start, it restores any saved in-run progress
 * from GameDataManager, then, once only, sets up the window manager and login before starting
 * music and the season-pass check. It also resets daily tasks and season counters when a
 * timestamp's converted date passes the stored one, clears saved progress at settlement, and
 * builds signed JSON payloads for leaderboard and player records, posting some through coroutines
 * on this component. Dispatch queues actions that Update runs one per frame.
 */
using System;
using System.Collections;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

//公用管理，又不确定规则，统一调用
public class MgrNewMain : MonoBehaviour
{
    /// <summary>
    /// Set by the first MgrNewMain to run Awake; later instances leave it pointing at that first
    /// one.
    /// </summary>
    public static MgrNewMain instance;
    /// <summary>
    /// Parsed snapshot of GameDataManager.GameProgressData, rebuilt on each Start; null when no
    /// saved progress string exists or after ClearProgressData.
    /// </summary>
    public static GameProgressData GameProgressData;
    public WndNewMono wndMono;
    public ScrollPanel scrollPanel;
    /// <summary>
    /// Guards the one-time UI and login setup in Start; RetryLogin also sets it to true.
    /// </summary>
    public bool _hasStart;
    public bool _hasCheckCombine;
    /// <summary>
    /// Filled by InitParameter during Awake; null if the resource is missing or is not a
    /// GlobalParams asset.
    /// </summary>
    public GlobalParams Params { get; private set; }
    public UITextCollecter textCollecter;

   
    /// <summary>
    /// Only the instance that finds the static slot empty initializes itself, so a second
    /// MgrNewMain in the scene keeps its defaults and does not re-run scroll panel setup.
    /// </summary>
    void Awake()
    {
       

        if (instance == null)
        {
            instance = this;
            _hasStart = false;
            _hasCheckCombine = false;
            InitParameter();
            scrollPanel.Init();
        }

      
    }
    
    /// <summary>
    /// Runs on every instance, not only the registered one, so the progress restore, text, music
    /// and season-pass steps below repeat for each.
    /// </summary>
    void Start()
    {
        // A non-empty saved string means a run was interrupted; it is parsed with JsonUtility into
        // the static snapshot and its main fields are joined into one log message.
        if (!string.IsNullOrEmpty(GameDataManager.GameProgressData))
        {
            GameProgressData = JsonUtility.FromJson<GameProgressData>(GameDataManager.GameProgressData);
            var body = new StringBuilder();
            body.Append("PlayerLevel = " + GameProgressData.PlayerLevel);
            body.Append("  \n  ");
            body.Append("ExpPercent = " + GameProgressData.ExpPercent);
            body.Append("  \n  ");
            body.Append("Gold = " + GameProgressData.Gold);
            body.Append("  \n  ");
            body.Append("PassiveSkill = " + GameProgressData.PassiveSkill);
            body.Append("  \n  ");
            body.Append("LearnSkill = " + GameProgressData.LearnSkill);
            body.Append("  \n  ");
            body.Append("Health = " + GameProgressData.Health);
            body.Append("  \n  ");
            body.Append("LevelId = " + GameProgressData.LevelId);
            body.Append("  \n  ");
            body.Append("ReviveCount = " + GameProgressData.ReviveCount);
            body.Append("  \n  ");
            body.Append("Equip = " + GameProgressData.Equip);
            DebugGame.Log("恢复的数据是 = "+body,DebugColor.Null);
        }
        else
        {
            GameProgressData = null;
        }
        
        // The window manager must be initialized before the scroll panel is activated and the
        // tutorial step is checked, because both use windows that MgrNewUI.Init sets up.
        if (!_hasStart)
        {
            _hasStart = true;
            BaseMgrSingleton<MgrNewUI>.Instance.Init(wndMono);
            // The login manager is created only once per process. Init must finish before Login is
            // called, which is why Login sits inside Init's callback.
            if (MgrGameDataLogin.Instance==null)
            {
                MgrGameDataLogin.Instance = new MgrGameDataLogin();
                MgrGameDataLogin.Instance.Init(()=> {
                    MgrGameDataLogin.Instance.Login(()=> {
                    });
                });
            }
            scrollPanel.SetActive();
            WndToutorial.CheckStep();
        }

       
        
        // The text collector is optional; without one, MgrUIText is not initialized here.
        if (textCollecter)
        {
            MgrUIText.Instance.Init(textCollecter);
        }

        PlayBGM();
        BaseMgrSingleton<MgrSeasonPass>.Instance.CheckOpen();
      

    }


    /// <summary>
    /// Starts the main-scene background track at volume factor 1.
    /// </summary>
    void PlayBGM()
    {
       
        MgrMusic.Instance.BGMPlay("100_Music_Main", 1f);
      

    }

    

    /// <summary>
    /// 当游戏进入结算界面时，清理一下之前的存档
    /// </summary>
    public void ClearProgressData()
    {
        //清空无尽塔已选择的技能
        GameDataManager.EndlessHaveChoosen = "";
        // Both skill panel selections are cleared together with the endless-tower ones, so the
        // next run starts with no carried-over choices.
        GameDataManager.SkillPanelChoosen = "";
        GameDataManager.SkillPanel2Choosen = "";

        //清空无尽塔选择的技能数据
        GameDataManager.EndlessChoosen = "";
        //如果之前有存过档，退出结算界面，一定要清掉
        if (!string.IsNullOrEmpty(GameDataManager.GameProgressData) || GameProgressData != null)
        {
            // The saved string and the parsed snapshot are cleared together, so a later Start does
            // not restore a finished run.
            GameDataManager.GameProgressData = "";
            GameProgressData = null;
        }
        
        //打开一次后，就可以重派遣
        GameDataManager.HasLottery = 1;
    }

    //重登录
    public void RetryLogin()
    {
        // Runs only after Start has created the login manager. The timestamp callback runs
        // synchronously, so the daily refresh and the common window update are done before this
        // method returns.
        if (MgrGameDataLogin.Instance!=null)
        {
            DebugGame.LogError("切回游戏内，执行的 111111");
            _hasStart = true;
            OnGetNetWebTimeStamp((l) => {
                DebugGame.Log("请求切换到主场景！", DebugColor.Null);
                // Passes false so no UIRefreshBattleRecords broadcast goes out; the common window
                // is refreshed directly with the same timestamp on the next lines.
                RefreshDailyTaskAndRecordsCount(l, false);

                BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnData(true, true, l);
                BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnShowModel(true);
            }, true);
        }
        else
        {
            DebugGame.LogError("切回游戏内，执行的 2222222");
        }


    }

    /// <summary>
    /// Rolls daily state forward from timestamp l, and does nothing at all when no daily task JSON
    /// is stored. Each task whose TaskDate is earlier than the converted date of l is reset; any
    /// other task is copied through unchanged. The task object is then rebuilt keyed by TaskId.
    /// </summary>
    private void RefreshDailyTaskAndRecordsCount(long l,bool isSendMes)
    {
        if (!string.IsNullOrEmpty(GameDataManager.PlayerDaliyTasks))
        {
            var _nowDateTime = CommonFunction.GetDateTime(l);
            JsonValue _dataJson = JsonUtilityPlus.ToObject(GameDataManager.PlayerDaliyTasks);
            JsonValue _saveDataJson = JsonValue.Object();
            var _dic = _dataJson.value_ as Dictionary<string, System.Object>;
            bool _changeData = false;
            // Example: with a converted date of 6, a task whose TaskDate is 5 is rewritten to
            // TaskDate 6 and TaskStatus 0, while a task already at 6 is kept as is.
            foreach (var item in _dic.Keys)
            {
                JsonValue _dataJsonItem = new JsonValue(_dic[item]);
                long _taskDate = _dataJsonItem.Get("TaskDate").GetInt();
                if (_nowDateTime > _taskDate)
                {
                    _changeData = true;
                    _dataJsonItem.Add("TaskDate", _nowDateTime);
                    _dataJsonItem.Add("TaskStatus", 0);
                    _saveDataJson.Add(_dataJsonItem.Get("TaskId").GetString(), _dataJsonItem);
                    int _type = _dataJsonItem.Get("TaskType").GetInt();
                    // Task type 1 resets the daily synthesis counter and type 2 resets the daily
                    // ad counter; any other type resets only its own status.
                    if (_type == 1)
                    {
                        GameDataManager.PlayerDaliySynthesisNum = 0;
                    }
                    else if (_type == 2)
                    {
                        GameDataManager.PlayerDaliyAdsNum = 0;
                    }
                }
                else
                {
                    _saveDataJson.Add(_dataJsonItem.Get("TaskId").GetString(), _dataJsonItem);
                }
                
            }
            // Written back even when nothing changed, so the stored keys always match each item's
            // TaskId.
            GameDataManager.PlayerDaliyTasks = JsonUtilityPlus.ToString(_saveDataJson);
            if (_changeData)
            {
                // Record attempts refill to 3 only when at least one task rolled over. The
                // broadcast is optional so callers that redraw on their own can skip it.
                GameDataManager.PlayerRecordsCount = 3;
                if (isSendMes)
                {
                    MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
                }
                
            }
            // The season check sits inside the daily-task branch and reads PlayerSeasonTime
            // without updating it. A later converted date than the stored one clears the AI level
            // and the three reward flags and allows battle again.
            long _oldSeasonTime =  GameDataManager.PlayerSeasonTime;
            long _newSeasonTime = l;
            int _oldInt = CommonFunction.GetDateTime(_oldSeasonTime);
            int _newInt = CommonFunction.GetDateTime(_newSeasonTime);

            if (_oldInt < _newInt)
            {
                GameDataManager.PlayerSeasonAiLevel = 0;
                GameDataManager.PlayerSeasonCanBattle = 1;
                GameDataManager.PlayerSeasonGetReward3 = 0;
                GameDataManager.PlayerSeasonGetReward4 = 0;
                GameDataManager.PlayerSeasonGetReward5 = 0;
               
            }
            
        }
    }

    public void InitLogout()
    {
    }
    /// <summary>
    /// Rebinds the window manager to the scene's UI. When no WndNewMono is assigned, it looks one
    /// up at Canvas/Ui_Offline, which therefore must exist in the scene.
    /// </summary>
    public void ReInit()
    {
        if (wndMono == null)
        {
            wndMono = GameObject.Find("Canvas/Ui_Offline").GetComponent<WndNewMono>();
        }
        BaseMgrSingleton<MgrNewUI>.Instance.Init(wndMono);
    }
    /// <summary>
    /// Runs at most one queued action per frame, so three dispatched actions finish over three
    /// frames, all on Unity's main thread.
    /// </summary>
    public void Update()
    {
        if (EventQueue.Count > 0)
        {
            var act = EventQueue.Dequeue();
            act.Invoke();
        }
        
    }

    /// <summary>
    /// Tears down every window registered by MgrNewUI.Init when this component goes away.
    /// </summary>
    void OnDestroy()
    {
        BaseMgrSingleton<MgrNewUI>.Instance.Destroy();
    }


    /// <summary>
    /// 排行榜数据刷新
    /// </summary>
    public void OnUpdatePlayerRankData()
    {
        // An empty best record is sent as "0", so the signature and the body use the same value.
        string _playerKillNum = string.IsNullOrEmpty(GameDataManager.PlayerRecordsMax) ? "0" : GameDataManager.PlayerRecordsMax;
        // The timestamp comes from the local clock. It goes into the body, the body signature and
        // the header signature, so all three must use this one value.
        var timestamp = System.DateTime.Now.ToString("yyyyMMddHhmmssfff");
        JsonValue data = JsonValue.Object();
        data.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        data.Add("PlayerName", GameDataManager.PlayerNickname);
        data.Add("PlayerRank", GameDataManager.PlayerRank);
        data.Add("PlayerKillNum", _playerKillNum);
        data.Add("Timestamp", timestamp);
        // The body signature is the MD5 of device id, rank, kill count, timestamp and the shared
        // sign, joined with no separators in this order. Changing the order or the fields changes
        // the hash.
        var md5String = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + GameDataManager.PlayerRank + _playerKillNum + timestamp + CommonFunction.md5Sign);
        data.Add("SignatureVerify", md5String);
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Content-Type"] = "application/json";
        header["charset"] = "utf-8";
        // The header carries a second hash built only from the timestamp and the shared sign.
        header.Add("SignatureVerify", CommonFunction.UserMd5(timestamp + CommonFunction.md5Sign));
        var _bodyJson = JsonUtilityPlus.ToString(data);
        byte[] body = Encoding.UTF8.GetBytes(_bodyJson); //写主体body
        string url = ServerConfig.LeaderboardUrl + "/Offine/SetLeaderboard5.ashx";
        // The POST runs as a coroutine on this MonoBehaviour with no completion callback, so it
        // stops if this object is destroyed.
        StartCoroutine(CommonFunction.Post(url, body, header,null));
    }


    public void OnUpdatePlayerKillNumData(int _playerKillNum)
    {
        // The local kill count is updated before the request is built, so it changes even if the
        // post fails.
        GameDataManager.PlayerKillNum = _playerKillNum;
        var timestamp = System.DateTime.Now.ToString("yyyyMMddHhmmssfff");
        JsonValue data = JsonValue.Object();
        data.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        data.Add("PlayerName", GameDataManager.PlayerNickname);
        data.Add("PlayerKillNum", _playerKillNum);
        data.Add("Timestamp", timestamp);
        // Same signing scheme as the rank upload, but without the rank: device id, kill count,
        // timestamp, then the shared sign.
        var md5String = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + _playerKillNum + timestamp + CommonFunction.md5Sign);
        data.Add("SignatureVerify", md5String);
        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Content-Type"] = "application/json";
        header["charset"] = "utf-8";
        header.Add("SignatureVerify", CommonFunction.UserMd5(timestamp + CommonFunction.md5Sign));
        var _bodyJson = JsonUtilityPlus.ToString(data);
        byte[] body = Encoding.UTF8.GetBytes(_bodyJson); //写主体body
        string url = ServerConfig.LeaderboardUrl + "/Offine/SetLeaderboard3.ashx";
        StartCoroutine(CommonFunction.Post(url, body, header,null));
    }

    /// <summary>
    /// 玩家个人记录功能，游戏中用
    /// </summary>
    /// <param name="_paramsType"> 1单局击杀数 自己</param>
    /// <param name="_paramsValue"> 1单局击杀数 自己</param>
    public void OnUpdatePlayerParamsData(int _paramsType,int _paramsValue)
    {
        // Temporary-data sessions (IsTempData == 1) skip building the record payload entirely.
        if (GameDataManager.IsTempData==1)
        {
            return;
        }
        
        var timestamp = System.DateTime.Now.ToString("yyyyMMddHhmmssfff");
        JsonValue data = JsonValue.Object();
        data.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        data.Add("ParamsType", _paramsType);
        data.Add("ParamsValue", _paramsValue);
        data.Add("PlayerCurrencyGold", GameDataManager.PlayerCurrencyGD);
        data.Add("Timestamp", timestamp);
        // The signed string includes the current gold amount after the type and value, in the same
        // order the fields are added to the body.
        var md5String = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + _paramsType + _paramsValue + GameDataManager.PlayerCurrencyGD + timestamp + CommonFunction.md5Sign);
        data.Add("SignatureVerify", md5String);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Content-Type"] = "application/json";
        header["charset"] = "utf-8";
        header.Add("SignatureVerify", CommonFunction.UserMd5(timestamp + CommonFunction.md5Sign));
        var _bodyJson = JsonUtilityPlus.ToString(data);
        byte[] body = Encoding.UTF8.GetBytes(_bodyJson); //写主体body
    }


    public void OnUpdatePlayerRecordsData(int _paramsType,int _paramsValue)
    {
        if (GameDataManager.IsTempData == 1)
        {
            return;
        }

        var timestamp = System.DateTime.Now.ToString("yyyyMMddHhmmssfff");
        JsonValue data = JsonValue.Object();
        data.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        data.Add("ParamsType", _paramsType);
        data.Add("ParamsValue", _paramsValue);
        data.Add("Timestamp", timestamp);
        // Like OnUpdatePlayerParamsData, but neither the body nor the signature includes gold.
        var md5String = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + _paramsType + _paramsValue + timestamp + CommonFunction.md5Sign);
        data.Add("SignatureVerify", md5String);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Content-Type"] = "application/json";
        header["charset"] = "utf-8";
        header.Add("SignatureVerify", CommonFunction.UserMd5(timestamp + CommonFunction.md5Sign));
        var _bodyJson = JsonUtilityPlus.ToString(data);
        byte[] body = Encoding.UTF8.GetBytes(_bodyJson); //写主体body
    }


    /// <summary>
    /// Builds a payload for a single category chosen by _dataType: 1 name, 2 GD currency, 3 CT
    /// currency, and 4 to 6 an empty string under their own keys. Any other value adds only
    /// DataType. The body hash covers only the device id and the timestamp.
    /// </summary>
    public void OnUpdatePlayerData(int _dataType, Action<string> _ac =null)
    {
        if (GameDataManager.IsTempData == 1)
        {
            return;
        }
        var timestamp = System.DateTime.Now.ToString("yyyyMMddHhmmssfff");
        JsonValue data = JsonValue.Object();
        data.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        data.Add("Timestamp", timestamp);
        var md5String = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + timestamp + CommonFunction.md5Sign);
        data.Add("SignatureVerify", md5String);
        data.Add("DataType", _dataType);
        if (_dataType == 1)
        {
            data.Add("PlayerName", GameDataManager.PlayerNickname);
        }
        if (_dataType == 2)
        {
            data.Add("PlayerGD", GameDataManager.PlayerCurrencyGD);
        }
        if (_dataType == 3)
        {
            data.Add("PlayerCT", GameDataManager.PlayerCurrencyCT);
        }
        if (_dataType == 4)
        {

            string HeroChoose = "";
            data.Add("PlayerHeros", HeroChoose);
        }
        if (_dataType == 5)
        {
            string ArmsChoose = "";
            data.Add("PlayerArmss", ArmsChoose);
        }
        if (_dataType == 6)
        {
            string PlayerTasks = "";
            data.Add("PlayerTasks", PlayerTasks);
        }

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Content-Type"] = "application/json";
        header["charset"] = "utf-8";
        header.Add("SignatureVerify", CommonFunction.UserMd5(timestamp + CommonFunction.md5Sign));
        var _bodyJson = JsonUtilityPlus.ToString(data);
        byte[] body = Encoding.UTF8.GetBytes(_bodyJson); //写主体body
    }

    /// <summary>
    /// Builds one payload holding every category that OnUpdatePlayerData can send on its own, using
    /// the same device-id and timestamp signature.
    /// </summary>
    public void OnGetPlayerData()
    {
        var timestamp = System.DateTime.Now.ToString("yyyyMMddHhmmssfff");
        JsonValue data = JsonValue.Object();
        data.Add("DeviceUniqueId", MgrGameDataLogin.DeviceUniqueId);
        data.Add("Timestamp", timestamp);
        var md5String = CommonFunction.UserMd5(MgrGameDataLogin.DeviceUniqueId + timestamp + CommonFunction.md5Sign);
        data.Add("SignatureVerify", md5String);
        data.Add("PlayerName", GameDataManager.PlayerNickname);
        data.Add("PlayerGD", GameDataManager.PlayerCurrencyGD);
        data.Add("PlayerCT", GameDataManager.PlayerCurrencyCT);
        string HeroChoose = "";
        data.Add("PlayerHeros", HeroChoose);
        string ArmsChoose = "";
        data.Add("PlayerArmss", ArmsChoose);
        string PlayerTasks = "";
        data.Add("PlayerTasks", PlayerTasks);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Content-Type"] = "application/json";
        header["charset"] = "utf-8";
        header.Add("SignatureVerify", CommonFunction.UserMd5(timestamp + CommonFunction.md5Sign));
        var _bodyJson = JsonUtilityPlus.ToString(data);
        byte[] body = Encoding.UTF8.GetBytes(_bodyJson); //写主体body
    }
      
    /// <summary>
    /// 获取网络时间戳
    /// </summary>
    /// <param name="_ac"></param>
    /// <param name="_isLogin">是否为登录时，刷新网络时间，否的话，直接返回当前时间戳</param>
    public void OnGetNetWebTimeStamp(Action<long> _ac,bool _isLogin = false)
    {
        if (_isLogin)
        {
            long _nowTime = CommonFunction.GetLongTime(System.DateTime.Now);
            if (_ac!=null)
            {
                _ac(_nowTime);
            }
        }
        else
        {
            long _nowTime = 0;
            _nowTime = CommonFunction.GetLongTime(System.DateTime.Now);
            if (_ac !=null)
            {
                _ac(_nowTime);
            }
        }
       
       
    }
    protected void InitParameter()
    {
        // Resources.Load returns null for a missing path, and the as cast yields null for a wrong
        // asset type; either way Params ends up null.
        Params = Resources.Load("ScriptableObjectData/global") as GlobalParams;
    }

    void OnApplicationQuit()
    {
        // Season pass progress is saved on quit, so anything that changes it needs no separate
        // save before exit.
        BaseMgrSingleton<MgrSeasonPass>.Instance.Save();
    }
    /// <summary>
    /// Filled by Dispatch and drained by Update one action per frame; it is never cleared, so
    /// pending actions stay queued until they run.
    /// </summary>
    private Queue<Action> EventQueue = new Queue<Action>();

    public void Dispatch(Action action)
    {
        EventQueue.Enqueue(action);
    }
}
