/*
 * Standard mode that enters the Start state right after Init. Each second it refreshes the time
 * display, and every 30 seconds it lets the master client adjust game time.
 */
using UnityEngine;

public class GameMode_Normal : GameModeBasic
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
        // This is true at seconds 2, 32, 62 and so on.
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
