/*
 * AdjustGameTime sets the start time to local server time plus gameTimeInt minus GameTimeSet, then
 * writes that value to the current room.
 */
using GCenter.Pun;

//房间对局管理：主机定时把对局开始时间校准到房间里；记录本局是否看过广告
public class MyGameManager : BaseMgrSingleton<MyGameManager>
{
    public bool LookAds;

    public void AdjustGameTime()
    {
        LaunchManager launch = LaunchManager.instance;
        LaunchManager._gameStartTime = GameDataManager.LocalServerTime + launch.gameTimeInt - launch.GameTimeSet;
        GCenterNetwork.CurrentRoom.SetRoomStartTime(LaunchManager._gameStartTime);
    }
}
