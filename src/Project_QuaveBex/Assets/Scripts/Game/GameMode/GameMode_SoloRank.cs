/*
 * Ranked solo mode that enters the Start state right after Init and spawns a networked boss at
 * second 120. It also runs the same 30-second game-time adjustment and per-second time display as
 * the normal mode.
 */
using UnityEngine;

public class GameMode_SoloRank : GameModeBasic
{
    public override void Clear()
    {
        _notify.CleanUp();
    }

    public override void Init()
    {
        base.Init();
        _modeState = ModeState.Start;
        NotifyModeState();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();


    }

    protected override void GameStart(object[] data)
    {
    }

    public override void GameCountDownEverySec(int nowTime)
    {
        base.GameCountDownEverySec(nowTime);

        if (nowTime == 120)
        {
            if (GCenter.Pun.GCenterNetwork.IsMasterClient
            && RoomDataExtensions.GetRoomBossCreatedTimes(GCenter.Pun.GCenterNetwork.CurrentRoom) < 1) //最多一个
            {
                GCenter.Pun.GCenterNetwork.Instantiate("Boss", new Vector3(-3.8f, 1.017f, -2.49f), Quaternion.identity, 0);
            }
        }

        if (nowTime % 30 == 2 && nowTime > 0)
        {
            if (GCenter.Pun.GCenterNetwork.IsMasterClient)
            {
                MyGameManager.Instance.AdjustGameTime();
            }
        }

        LaunchManager.instance.ShowTime();
    }
}
