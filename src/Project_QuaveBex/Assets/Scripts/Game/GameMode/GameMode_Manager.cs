/*
 * A persistent scene component that builds and drives the game mode. Start registers the
 * singleton, makes sure a TimerSystem exists, initialises the fight UI and music, then chooses a
 * mode from GameDataManager.RoomType and calls its Init. Each frame it forwards OnUpdate to the
 * mode and turns elapsed time into whole-second countdown calls. OnDestroy clears skill triggers,
 * the mode's notifier and running effects.
 */
using SkillTrigger;
using UnityEngine;

public class GameModeManager : MonoBehaviour
{
    private static GameModeManager _instance;

    /// <summary>
    /// This is set in Start, so it stays null until this component has started.
    /// </summary>
    public static GameModeManager Instance { get { return _instance; } }

    protected GameModeBase _gameMode;

    private float _secTimer;
    private int _elapsedSec;

    public GameModeBase GameMode
    {
        get { return _gameMode; }
    }

    public MyGameMgr_Extensions_Normal Extension;
    public Transform UIRoot;
    public MissionManager CurMission;
    public Canvas Canvas2D;

    [Space]
    public UIFightBase UIFightBase;
    [Space]
    public UITextCollecter textCollecter;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);

        _instance = this;

        if (TimerSystem.Inst == null)
        {
            GameObject go = new GameObject("TimerSystem");
            go.AddComponent<TimerSystem>();
        }

        InitUI();

        InitMode();

        MgrUIText.Instance.Init(textCollecter);
    }

    private void InitMode()
    {
        if (GetComponent<SkillTriggerManager>() == null)
        {
            gameObject.AddComponent<SkillTriggerManager>();
        }

        ParseSkillTxt.Instance.Init();

        switch (GameDataManager.RoomType)
        {
            case RoomType.BlateSolo:
                _gameMode = new GameModeSolo();
                break;
            case RoomType.BlateEndless:
                _gameMode = new GameModeEndless();
                break;
            default:
                _gameMode = new GameModeBasic();
                break;
        }
        if (_gameMode != null)
        {
            _gameMode.Init();
        }
    }

    private void Update()
    {
        _gameMode.OnUpdate();

        _secTimer += Time.deltaTime;
        // The loop catches up when a frame spans more than a second: 0.7 left over plus a 1.5 s
        // frame gives 2.2, so two ticks fire and 0.2 carries over. Time.deltaTime is scaled, so no
        // ticks fire while the time scale is 0.
        while (_secTimer >= 1f)
        {
            _secTimer -= 1f;
            _elapsedSec++;
            GameModeCountDownEverySec(_elapsedSec);
        }
    }

    private void OnDestroy()
    {
        SkillTriggerManager.Instance.RemoveAll();

        _gameMode.Clear();

        GamePool.instance.RecycleRunningFxs();
    }

    public void GameModeCountDownEverySec(int nowTime)
    {
        _gameMode.GameCountDownEverySec(nowTime);
    }

    #region UI

    private void InitUI()
    {
        if (UIFightBase != null)
        {
            UIFightBase.Init();
        }

        MgrMusic.Instance.BGMPlay("200_Music_Combat", 1f);
    }

    #endregion UI
}
