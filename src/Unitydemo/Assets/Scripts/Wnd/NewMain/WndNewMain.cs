/*
 * Runs the main menu window. On init it wires the buttons for battle, endless, season pass,
 * settings, rankings, energy and purchase windows, builds a model renderer for the player's role,
 * and starts a tick timer. Opening the window fills in the player's level, experience, currency,
 * energy and level progress, and spawns the role model. Message listeners keep currency, localized
 * text and the season-pass red dot current. Energy regeneration and the daily endless allowance
 * are both worked out from a network timestamp fetched through MgrNewMain, with GameDataManager
 * holding the shared state that the timer and the explicit refreshes both read and write.
 */
using System.Diagnostics;
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// Singleton window paired with WndNewMainMono, which holds the scene references used through mono.
/// </summary>
public class WndNewMain : BaseWndSingleton<WndNewMain, WndNewMainMono>
{
    /// <summary>
    /// Energy cap. It is the denominator in the energy label, and regeneration stops at this value.
    /// </summary>
    private const int MAX_ENERGY = 20;
    /// <summary>
    /// Seconds needed to regenerate one energy point; 360 seconds is six minutes, shown as a mm:ss
    /// countdown.
    /// </summary>
    private const int ADD_ENERGY_TIME = 360;

    public int _selectBattleMode = 1;
    /// <summary>
    /// Direction flag for OnClickMenu, flipped only when its tween completes.
    /// </summary>
    private bool _isClickMenu;
    /// <summary>
    /// Re-entry guard so a second menu click is ignored while the 0.15 s tween is still running.
    /// </summary>
    private bool _isCanClick = true;
    private UIModelRenderer modelRenderer;

    public UIModelRenderer ModelRenderer => modelRenderer;

    /// <summary>
    /// Tick timer created in OnInit that drives CheckCounter; it is deleted in OnClose or when the
    /// window object is gone.
    /// </summary>
    private Timer timer;

    public TimerSystem.TimerBase BuyToUpdateTimer;
    public TimerSystem.TimerBase BuyToCreateTimer;
    private GameObject model;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.BtnAbility, OnClickAbility);

        CommonFunction.SetButtonClick(mono.btnBattle, OnClickBattle);
        CommonFunction.SetButtonClick(mono.btnSetting, OnClickSetting);
        CommonFunction.SetButtonClick(mono.btnLeaderboard, OnClickLeaderboard);
        CommonFunction.SetButtonClick(mono.btnSpeed, OnClickSpeed);
        CommonFunction.SetButtonClick(mono.btnBattle2, OnClickBattle2);
      CommonFunction.SetButtonClick(mono.btnEndless, OnClickEndless);
      CommonFunction.SetObjActive(mono.btnEndlessDetail, false);
        CommonFunction.SetButtonClick(mono.goLevelSelect,
            (obj) => { BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.OnOpen(); });
        CommonFunction.SetButtonClick(mono.goPassReward,
            (obj) => { BaseWndSingleton<WndPassReward, WndPassRewardMono>.Instance.OnOpen(); });
        // While the season pass is closed, the click shows a hint built from language entry 2173
        // and the unlock level instead of opening the window.
        CommonFunction.SetButtonClick(mono.btnSeasonPass, (obj) =>
        {
            if (!MgrSeasonPass.Instance.isOpen)
            {
                BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(
                    BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2173,
                        MgrSeasonPass.Instance.UnlockLevel));
            }
            else
            {
                BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.OnOpen();
            }
        });

        // Both red-dot sources start cleared, and the season-pass button stays hidden until
        // RefreshSeasonPassState is called with true.
        SPRedDot_Reward = SPRedDot_Task = false;
        RefreshSeasonPassState(false);

        CommonFunction.SetButtonClick(mono.goEnergy, (obj) => { BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.OnOpen(); });
        CommonFunction.SetButtonClick(mono.goDiamond, OnClickAddCurrencyCT);

        // The renderer must exist before ShowUIModel runs, and OnOpen reaches it through
        // SetPlayerInfo.
        modelRenderer = UIModelRenderer.Create(mono.goModelRoot, 512, 384, 2f);
        modelRenderer.SetBloom(0.7f, 0.75f, 0.25f, 1);

        // CheckCounter is attached as the completion callback, so each tick refreshes energy and
        // the endless allowance.
        timer = Timer.AddTimer(1, "SecTick", true, false).OnCompleted(CheckCounter);
    }

    private void CheckCounter()
    {
        // A null wnd means the window object has been destroyed, so the timer removes itself
        // rather than writing to missing UI.
        if (wnd == null)
        {
            Timer.DelTimer(timer);
            return;
        }

        // At the energy cap there is nothing to regenerate, so no timestamp is fetched.
        if (GameDataManager.Energy < MAX_ENERGY)
        {
            CheckEnergyCounter();
        }

        // The endless allowance is only checked once the player has reached the unlock level.
        // Passing false means the label is only rewritten when a daily reset happens.
        if (GameDataManager.CurrentLevel >= MgrNewMain.instance.Params.UnlockEndLess)
        {
            CheckEndLessCounter(false);
        }
    }

    protected override void AddListener()
    {
        // Each AddListener here must match a RemoveListener below with the same name and delegate,
        // or the handler stays registered.
        Messenger.AddListener("RefreshCurrency", this.SetCurrencyCT);
        Messenger.AddListener("RefreshLocalText", this.RefreshLocalText);
        Messenger<string>.AddListener("RefreshRedDot_SEASONPASS", this.RefreshSPRedDot);
        Messenger<int>.AddListener("RefreshSeasonTask", this.RefreshSPRedDot_Task);
    }

    protected override void RemoveListener()
    {
        Messenger.RemoveListener("RefreshCurrency", this.SetCurrencyCT);
        Messenger.RemoveListener("RefreshLocalText", this.RefreshLocalText);
        Messenger<string>.RemoveListener("RefreshRedDot_SEASONPASS", this.RefreshSPRedDot);
        Messenger<int>.RemoveListener("RefreshSeasonTask", this.RefreshSPRedDot_Task);
    }

    /// <summary>
    /// Two red-dot sources are kept separately and OR-ed, so clearing one does not hide the dot
    /// while the other is still pending.
    /// </summary>
    bool SPRedDot_Reward = false, SPRedDot_Task = false;

    private void RefreshSPRedDot(string count)
    {
        // Any non-empty string counts as a pending reward; the text is not parsed as a number.
        SPRedDot_Reward = !string.IsNullOrEmpty(count);
        CommonFunction.SetObjActive(mono.goSeasonPassRedPoint, SPRedDot_Reward || SPRedDot_Task);
    }
    private void RefreshSPRedDot_Task(int count)
    {
        SPRedDot_Task = count > 0;
        CommonFunction.SetObjActive(mono.goSeasonPassRedPoint, SPRedDot_Reward || SPRedDot_Task);
    }

    public void RefreshSeasonPassState(bool value)
    {
        CommonFunction.SetObjActive(mono.btnSeasonPass, value);

    }
    
    private void RefreshLocalText()
    {
        SetLevelInfo();
    }

    /// <summary>
    /// Tweens a local value between 90 and -150 over 0.15 s. For example, the first click has
    /// _isClickMenu false, so it runs from -150 to 90 and then sets the flag to true.
    /// </summary>
    private void OnClickMenu()//菜单按钮点击
    {
        if (_isCanClick)
        {
            _isCanClick = false;
            float _tempStart = 90f;
            float _tempEnd = 90f;
            if (_isClickMenu)
            {
                _tempEnd = -150f;
            }
            else
            {
                _tempStart = -150f;
            }

            DOTween.To((() => { return _tempStart; }), (x => { _tempStart = x; }), _tempEnd, 0.15f).SetEase(Ease.Linear).OnUpdate((() => { })).OnComplete(() =>
            {
                _isClickMenu = !_isClickMenu;
                _isCanClick = true;
            });
        }
    }

    public override void OnOpen()
    {
        // Player info is set before level info. SetPlayerInfo also refreshes currency and energy
        // and spawns the model.
        base.OnOpen();
        SetPlayerInfo();
        SetLevelInfo();
    }

    public void OnShowAds(bool b)
    {
        if (GameDataManager.IsRemoveAds == 1)
        {
            b = false;
        }
    }

    public override void OnClose()
    {
        base.OnClose();
        // Deleting the timer stops the per-second energy and endless checks while the window is
        // closed.
        if (timer != null)
        {
            Timer.DelTimer(timer);
        }
    }

    public void SetPlayerRankData()
    {
        // Sets the battle-name text to language entry 1022 and the setting-name text to entry
        // 1067.
        RefPlayerRankItem _item = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank);

        CommonFunction.SetText(mono.txtBattleName_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1022));

        int _lvMax = 8;
        JsonValue _jsonValue = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
        int _lv = _jsonValue.Get("Level").GetInt();

        string _name = string.Format(
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1065), _lvMax.ToString());
        CommonFunction.SetText(mono.txtSettingName,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1067));
    }

    public void RefreshPlayerRights()
    {
        SetCurrencyCT();
    }

    public void SetPlayerBattleRecords()
    {
        // Uses language entry 1026 when no best record is stored; otherwise uses entry 1078
        // followed by the stored record.
        string str = "";
        if (string.IsNullOrEmpty(GameDataManager.PlayerRecordsMax))
        {
            str += BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1026);
        }
        else
        {
            str += BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1078);
            str += GameDataManager.PlayerRecordsMax;
        }
    }

    public void SetCardNumData()
    {
    }
    public void SetPlayerName()
    {
        // The Unity object truth test skips the assignment when no input field is assigned.
        if (mono.inputFieldPlayerName)
            mono.inputFieldPlayerName.text = GameDataManager.PlayerNickname;
    }

    public void SetBattleMode()
    {
        CommonFunction.SetObjActive(mono.btnBattle, true);
    }

    public void SetRedFree()
    {
    }

    public void SetRedDot()
    {
    }

    public void OnSetInputNameReayOnly()
    {
        // The input field accepts edits only when LaunchManager is not in read-only mode.
        mono.inputFieldPlayerName.interactable = !LaunchManager.instance._isReadOnly;
    }

    /// <summary>
    /// Also the "RefreshCurrency" handler. It redraws diamonds and gold, then energy, so one
    /// message updates all three.
    /// </summary>
    public void SetCurrencyCT()
    {
        int _ctNum = GameDataManager.PlayerCurrencyCT;
        CommonFunction.SetText(mono.txtDiamond, _ctNum.ToString());
        long _gdNum = GameDataManager.PlayerCurrencyGD;
        CommonFunction.SetText(mono.txtGold, _gdNum.ToString());
        CheckEnergyCounter();
    }

    /// <summary>
    /// Writes the "energy/20" label. Below the cap, it fetches the server time, credits whole
    /// elapsed 360-second intervals since EnergyCounter and shows the countdown to the next point.
    /// Example: counter 1000, time 1800 gives delta 800 and add 2, so energy rises by 2 (capped at
    /// 20) and the counter becomes 1720.
    /// </summary>
    private void CheckEnergyCounter()
    {
        CommonFunction.SetText(mono.txtEnergy, $"{GameDataManager.Energy}/{MAX_ENERGY}");

        if (GameDataManager.Energy < MAX_ENERGY)
        {
            MgrNewMain.instance.OnGetNetWebTimeStamp(dt =>
            {
                var delta = dt - GameDataManager.EnergyCounter;
                int add = Mathf.FloorToInt(delta / (float)ADD_ENERGY_TIME);

                if (add > 0)
                {
                    GameDataManager.Energy = Mathf.Min(GameDataManager.Energy + add, MAX_ENERGY);
                    // The counter advances only by whole intervals, so the partial interval (80 s
                    // in the example) carries over to the next check.
                    GameDataManager.EnergyCounter += ADD_ENERGY_TIME * add;
                    // The recursive call redraws the label with the new energy. If energy is still
                    // below the cap, it fetches the time again and reaches the countdown branch
                    // with add 0.
                    CheckEnergyCounter();
                    return;
                }

                // Seconds left until the next point. Continuing the example, delta 80 gives 360 -
                // 80 = 280, shown as "04:40".
                var d = ADD_ENERGY_TIME - delta % ADD_ENERGY_TIME;
                if (d > 0)
                {
                    CommonFunction.SetText(mono.txtEnergyTime,
                        $"{Mathf.FloorToInt((float)d / 60).ToString("D2")}:{(d % 60).ToString("D2")}");
                }
                else
                {
                    CommonFunction.SetText(mono.txtEnergyTime, string.Empty);
                }
            }, true);
        }
        else
        {
            // At or above the cap no countdown is shown.
            CommonFunction.SetText(mono.txtEnergyTime, string.Empty);
        }
    }

    public void SetCurrencyCT2()
    {
    }

    public void SetCurrencyCT3()
    {
    }

    public void OnClickAbility(GameObject go)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        BaseWndSingleton<WndAbility, WndAbilityMono>.Instance.OnOpen();
        mono.BtnAbilityRedPoint.SetActive(false);
    }

    private void OnClickBattle(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        LaunchManager.instance.GameStartButton(RoomType.BlateSolo, true);
    }

    /// <summary>
    /// Below the unlock level, shows hint 2039 with the unlock level's chapter and level. Otherwise
    /// it spends one daily run and starts an endless room, or shows hint 2017 when no runs are
    /// left.
    /// </summary>
    private void OnClickEndless(GameObject obj)
    {
        if (GameDataManager.CurrentLevel < MgrNewMain.instance.Params.UnlockEndLess)
        {
            var levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(MgrNewMain.instance.Params.UnlockEndLess);
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2039, levelData.Chapter,
                    levelData.Level));
            return;
        }

        if (GameDataManager.EndlessCount > 0)
        {
            // EndlessTime is the reference point CheckEndLessCounter compares against to decide
            // when a day has passed.
            MgrNewMain.instance.OnGetNetWebTimeStamp(time => { GameDataManager.EndlessTime = time; });
            GameDataManager.EndlessCount--;
            LaunchManager.instance.GameStartButton(RoomType.BlateEndless, true);
        }
        else
        {
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2017));
        }
    }

    private void OnClickBattle2(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");

        // Spends one record charge and broadcasts a battle-records refresh; with no charges it
        // opens the ticket window instead.
        if (GameDataManager.PlayerRecordsCount > 0)
        {
            GameDataManager.PlayerRecordsCount -= 1;
            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
        }
        else
        {
            BaseWndSingleton<WndNewTicket, WndNewTicketMono>.Instance.OnOpen();
        }

        return;
    }

    private void OnClickAddCurrencyCT(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");

        BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnOpen();
    }

    private void OnClickSetting(GameObject obj)
    {
        OnClickMenu();
        MgrMusic.Instance.SoundPlayShot("101_Click");
        BaseWndSingleton<WndNewSetting, WndNewSettingMono>.Instance.OnOpen();
    }

    private void OnClickLeaderboard(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        BaseWndSingleton<WndNewRank, WndNewRankMono>.Instance.OnOpen();
    }

    private void OnClickRewardAds(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
    }
    
    /// <summary>
    /// Reads Level and Exp from the stored JSON and fills the bar with exp divided by the level's
    /// LvlUpExp. For example, 30 of 120 gives 0.25. Nothing is filled when the table has no row for
    /// that level.
    /// </summary>
    public void SetPlayerLevelUp()
    {
        JsonValue _jsonValue = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
        int _lv = _jsonValue.Get("Level").GetInt();
        int _exp = _jsonValue.Get("Exp").GetInt();

        CommonFunction.SetText(mono.txtLv, _lv.ToString());

        LevelUpData _item = BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.Get(_lv);
        if (_item != null)
        {
            float _percent = _exp / (float)_item.LvlUpExp;

            if (mono.imgExp)
                mono.imgExp.fillAmount = _percent;
        }
    }

    public void SetBestToBuyModelData()
    {
    }


    private void OnClickSpeed(GameObject go)
    {
        BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.OnOpen();
    }

    public void RefreshBuffTimeText()
    {
    }

    /// <summary>
    /// With true, loads the prefab at "Model/&lt;role name&gt;", instantiates it into the renderer
    /// and starts a random idle; the model field keeps the latest instance. With false, the
    /// renderer's model is cleared.
    /// </summary>
    public void ShowUIModel(bool value)
    {
        if (value)
        {
            var name = $"Model/{GameDataManager.GetRoleModeName()}";
            BaseMgrSingleton<MgrModel>.Instance.GetModelObj(name, item =>
            {
                model = GameObject.Instantiate(item.obj);
                modelRenderer.SetModel(model, 5, 1.3f);
                modelRenderer.RandomIdel();
            });
        }
        else
        {
            modelRenderer.SetModel(null, 4f, 0.9f, 0f, 5);
        }
    }

    /// <summary>
    /// Clamps the current level to LastLevel so the table lookup still finds a row after the final
    /// level. The top-level text shows Level - 1 until GameClear, which is the count of cleared
    /// levels out of the chapter's level count.
    /// </summary>
    private void SetLevelInfo()
    {
        CommonFunction.SetText(mono.txtBattleName_Language, 1023);
        int level = Mathf.Min(GameDataManager.CurrentLevel, BaseRefDataSingleton<RefLevelList, LevelData>.Instance.LastLevel);
        LevelData levelData =BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(level);
        CommonFunction.SetText(mono.txtChapter,CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2025,levelData.Chapter)));
        CommonFunction.SetText(mono.txtTopLevel,CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2026,GameDataManager.GameClear?levelData.Level:levelData.Level-1,BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetLevelCount(levelData.Chapter))));
        CommonFunction.SetIcon(mono.imgChapter,levelData.ChapterIconName);
        SetPassReward();
        SetEndlessInfo();
    }

    /// <summary>
    /// Below the unlock level, blanks the endless texts, shows the lock mask and writes text 2170
    /// with the unlocking chapter and level. Otherwise it hides the mask and forces the allowance
    /// label to refresh.
    /// </summary>
    private void SetEndlessInfo()
    {
        if (GameDataManager.CurrentLevel < MgrNewMain.instance.Params.UnlockEndLess)
        {
            CommonFunction.SetText(mono.txtEndless, string.Empty);
            CommonFunction.SetText(mono.txtEndlessLv, string.Empty);
            CommonFunction.SetObjActive(mono.btnEndlessMask, true);
            var levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(MgrNewMain.instance.Params.UnlockEndLess);
            CommonFunction.SetText(mono.txtEndlessLock, 2170, levelData.Chapter, levelData.Level);
            return;
        }

        CommonFunction.SetObjActive(mono.btnEndlessMask, false);
        CommonFunction.SetText(mono.txtEndless, 2160);
        CheckEndLessCounter(true);
    }

    /// <summary>
    /// Once at least one day has passed since EndlessTime, the allowance resets to 3 and the label
    /// is rewritten. With force set, the label is always written, so the menu shows the count even
    /// without a reset.
    /// </summary>
    private void CheckEndLessCounter(bool force)
    {
        MgrNewMain.instance.OnGetNetWebTimeStamp(time =>
        {
            if (time.GetDays(GameDataManager.EndlessTime) >= 1)
            {
                GameDataManager.EndlessCount = 3;
                CommonFunction.SetText(mono.txtEndlessLv, 2101, $"{GameDataManager.EndlessCount}/3");
            }

            if (force)
            {
                CommonFunction.SetText(mono.txtEndlessLv, 2101, $"{GameDataManager.EndlessCount}/3");
            }
        });
    }

    /// <summary>
    /// Scans forward from LastReward + 1 up to LastLevel for the first level with a non-empty
    /// PassReward and shows its chapter and level. The effect lights when that level is already
    /// passed or the game is cleared. Example: LastReward 4 and the first reward at level 10 means
    /// the effect shows once CurrentLevel is 11.
    /// </summary>
    public void SetPassReward()
    {
        bool noMoreReward = true;
        for (int i = GameDataManager.LastReward + 1; i <= BaseRefDataSingleton<RefLevelList, LevelData>.Instance.LastLevel; i++)
        {
            var levelData = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(i);
            if (levelData != null && !string.IsNullOrEmpty(levelData.PassReward))
            {
                noMoreReward = false;
                CommonFunction.SetText(mono.txtPassReward, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2027, levelData.Chapter, levelData.Level));
                CommonFunction.SetObjActive(mono.goPassRewardFx, levelData.Id < GameDataManager.CurrentLevel || GameDataManager.GameClear);
                break;
            }
        }

        // With no reward left in range, the whole pass-reward entry is hidden.
        if (noMoreReward)
        {
            CommonFunction.SetObjActive(mono.goPassReward, false);
        }
    }

    /// <summary>
    /// Hides the item for null data. The level number is shown only when the level has no boss
    /// icon, so the icon and the number never appear together.
    /// </summary>
    private void SetLevelItem(WndItemLevelMono mono, LevelData data)
    {
        if (data == null)
        {
            mono.go.SetActive(false);
            return;
        }

        mono.go.SetActive(true);
        CommonFunction.SetText(mono.txtLevel, string.IsNullOrEmpty(data.Icon) ? data.Level.ToString() : "");
        CommonFunction.SetIcon(mono.imgBoss, data.Icon);
    }

    /// <summary>
    /// Like SetPlayerLevelUp, but also writes "exp/needed". A LvlUpExp of 0 is treated as the top
    /// level: the text is blank and the bar is full.
    /// </summary>
    private void SetPlayerInfo()
    {
        JsonValue _jsonValue = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
        int _lv = _jsonValue.Get("Level").GetInt();
        int _exp = _jsonValue.Get("Exp").GetInt();
        int _level = BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.Get(_lv).LvlUpExp;

        CommonFunction.SetText(mono.txtLv, _lv.ToString());
        CommonFunction.SetText(mono.txtExp, _level == 0 ? "" : $"{_exp}/{_level}");

        if (mono.imgExp)
            mono.imgExp.fillAmount = _level == 0 ? 1 : _exp / (float)_level;
        
        SetCurrencyCT();
        ShowUIModel(true);
    }

    /// <summary>
    /// Moves the flying-effect parent in world space, or in local space when local is true. It
    /// returns quietly if the window or that object is missing.
    /// </summary>
    public void SetUIFXPos(Vector3 v3, bool local = false)
    {
        if (mono == null || mono.objParentFly == null)
            return;

        if (local)
            mono.objParentFly.transform.localPosition = v3;
        else
            mono.objParentFly.transform.position = v3;
    }
}
