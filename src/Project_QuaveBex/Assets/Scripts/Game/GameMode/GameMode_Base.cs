/*
 * Abstract base for a game mode. It holds the current ModeState, an event notifier, a game timer
 * and two rolling counters, and subclasses supply start, update, per-second countdown, game over,
 * cleanup and UI loading. SetModeState stores a new state and pushes event 411 with that state to
 * every player controller that RoomDataManager lists. ExitGame restores the time scale, hides the
 * fight button and boss bar, then leaves the network room.
 */
using System;
using System.Collections.Generic;
using GCenter;
using GCenter.Pun;
using UnityEngine;

public abstract class GameModeBase
{
    protected ModeState _modeState;

    protected TimerSystem.Timer _gameTime;

    protected EventNotifyBase<ushort> _notify;

    protected int _playerIndex;

    public ModeState ModeState1
    {
        get { return _modeState; }
    }

    public EventNotifyBase<ushort> Notify
    {
        get { return _notify; }
    }

    public abstract void Init();

    protected abstract void GameStart(object[] data);

    public abstract void OnUpdate();

    public virtual void ExitGame()
    {
        // Pause screens set the global time scale to 0, so it is put back to 1 here before
        // leaving.
        Time.timeScale = 1f;

        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.gameObject.SetActive(false);
        }

        if (SubMission_Boss.bossBar != null && SubMission_Boss.bossBar.gameObject != null)
        {
            SubMission_Boss.bossBar.gameObject.SetActive(false);
        }

        GCenterNetwork.LeaveRoom();
    }

    private int _renderQ = 2500;

    public int GetRenderQ()
    {
        // Returns 2501 through 2900 in turn; after 2900 the next call raises the value to 2901,
        // which resets it to 2500 and returns 2500.
        return ++_renderQ > 2900 ? _renderQ = 2500 : _renderQ;
    }

    public abstract void GameOver();

    public abstract void Clear();

    public virtual void MissionEnd()
    {
    }

    public int GetPlayerIndex()
    {
        // Returns 1 on the first call and wraps to 100 before reaching Int32.MaxValue, so the
        // increment never overflows.
        return ++_playerIndex >= Int32.MaxValue ? _playerIndex = 100 : _playerIndex;
    }

    public void SetModeState(ModeState state)
    {
        _modeState = state;
        NotifyModeState();
    }

    protected virtual void NotifyModeState()
    {
        List<PlayerPrivateData> data = RoomDataManager.instance.GetAllPlayerData();
        for (int i = 0, len = data.Count; i < len; i++)
        {
            PlayerPrivateData ppData = data[i];
            // Entries without a controller are skipped rather than stopping the broadcast.
            if (ppData != null && ppData.BaseCtrl != null)
            {
                ppData.BaseCtrl.Notify.broadcast(411, _modeState);
            }
        }
    }

    public ModeState GetModeState()
    {
        return _modeState;
    }

    public enum ModeState
    {
        None,
        Start,
        MissionStart,
        MissionPause,
        MissionEnd,
        End,
        GuideWaiting,
    }

    // 模式状态变化时发给每个角色的消息（NotifyModeState）
    public enum ModeState1ChangeEvent
    {
        GameObjectCreateSuccess = 411,
    }

    public abstract void GameCountDownEverySec(int nowTime);

    protected abstract void LoadUI();
}
