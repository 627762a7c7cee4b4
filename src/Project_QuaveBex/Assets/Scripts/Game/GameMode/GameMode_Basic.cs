/*
 * Default game mode. Init creates the notifier, binds event 401 to GameStart and passes the same
 * notifier to a new FightTaskManager. OnUpdate waits until the local player has finished
 * initialising and then broadcasts the mode state once. GameStart only reports the player's level,
 * currencies, Hp and Atk through EventReportManager.
 */
using System.Collections.Generic;
using DG.Tweening;
using GCenter;
using GCenter.Pun;
using UnityEngine;

public class GameModeBasic : GameModeBase
{
    protected bool HasInit;
    protected int[] AiWponIndexArr;
    protected int AIWponIndex;
    public int ReviveCount { get; protected set; }

    public override void Clear()
    {
        // _notify is created in Init, so Clear must not run before Init.
        _notify.CleanUp();
    }
    public override void GameOver()
    {
        _modeState = ModeState.End;
        NotifyModeState();
        // This removes every timer in TimerSystem, not just the ones this mode created.
        TimerSystem.Inst.RemoveAll();
    }
    protected virtual void AddNotify()
    {
    }

    protected virtual void PlayerDie(string playerId)
    {
    }

    protected FightTaskManager _taskManger;
    public FightTaskManager TaskManager { get { return _taskManger; } }

    public override void Init()
    {
        GameDataManager.DieWaitForAds = 0;
        _notify = new EventNotifyBase<ushort>();
        _notify.add<object[]>(401, GameStart);

        _taskManger = new FightTaskManager();
        _taskManger.Init(_notify);
    }

    public override void OnUpdate()
    {
        // The state is sent only after the local player reports InitDown, and HasInit limits it to
        // a single broadcast.
        if (!HasInit && PlayerCtrl.LocalPlayerInstance != null && PlayerCtrl.LocalPlayerInstance.InitDown)
        {
            NotifyModeState();
            HasInit = true;
        }
    }

    protected override void GameStart(object[] data)
    {
        #region 本局进游戏埋点-玩家属性
        EventReportManager.Ins.ReportTapDB(
            ReportType.Data_PlayerAttr.ToString(),
            new KeyValuePair<string, object>("Lv", GameDataManager.PlayerLevel),
            new KeyValuePair<string, object>("Gold", GameDataManager.PlayerCurrencyGD),
            new KeyValuePair<string, object>("Diamond", GameDataManager.PlayerCurrencyCT),
            new KeyValuePair<string, object>("Hp", WndNewEquip.Instance.Hp),
            new KeyValuePair<string, object>("Atk", WndNewEquip.Instance.Atk)
            );
        #endregion
    }

    public override void GameCountDownEverySec(int nowTime)
    {
        _ = PlayerCtrl.LocalPlayerInstance;
    }

    protected override void LoadUI()
    {
    }
}
