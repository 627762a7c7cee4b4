/*
 * Tutorial step that ends through the guide base once the spawn budget is spent and no enemy
 * remains. It checks each second and after every death.
 */
using UnityEngine;

public class SubMission_GuideFinish : SubMission_GuideBase
{
    private float _time;

    public override void SubMissionStart()
    {
        base.SubMissionStart();
        Check();
    }

    protected override void Update()
    {
        if (_missionState != MissionState.Start)
        {
            return;
        }

        CheckTime();
        _time += Time.deltaTime;

        if (_time >= 1f)
        {
            _time -= 1f;
            Check();
        }
    }

    public override void PlayerDie(string playerId)
    {
        base.PlayerDie(playerId);

        if (TotalHp > 0)
        {
            return;
        }

        // Restarting the one-second window avoids a second check right after this one.
        _time = 0f;
        Check();
    }

    private void Check()
    {
        if (RoomDataManager.instance.GetPlayersBySkillTarget(PlayerCtrl.LocalPlayerInstance.ppData.TeamID, PlayerCtrl.LocalPlayerInstance.OwnerID, SkillTargetEnum.Enemy).Count <= 0 && TotalHp <= 0)
        {
            SubMissionEnd();
        }
    }
}
