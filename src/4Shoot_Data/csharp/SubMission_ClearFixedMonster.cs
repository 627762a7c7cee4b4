/*
 * Ends once the spawn budget is spent and the summed health of the local player's enemies drops to
 * EndTotalHp or below. It checks every second and after each death.
 */
using UnityEngine;

public class SubMission_ClearFixedMonster : SubMission
{
	public int EndTotalHp;//怪物总血量，降至这个值就可以完成

    private int _curRemainHp;
    private float _time;

    public void Init(int remainHp, string monsterIds, float maxRange, int totalHp, string spawnTime)
    {
        // The threshold grows 5% per level beyond the first. For example, remainHp 1000 at LevelId
        // 3 gives round(1000 × 1.10) = 1100.
        EndTotalHp = Mathf.RoundToInt(remainHp * (1f + (GameModeManager.Instance.CurMission.LevelId - 1) * 0.05f));
        SetBasicConfig(monsterIds, maxRange, totalHp, spawnTime);
    }

    public override void SubMissionStart()
    {
        base.SubMissionStart();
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

        var monsters = RoomDataManager.instance.GetPlayersBySkillTarget(PlayerCtrl.LocalPlayerInstance.ppData.TeamID, PlayerCtrl.LocalPlayerInstance.OwnerID, SkillTargetEnum.Enemy);

        _time = 0f;

        int m_len = monsters.Count;
        // Check recomputes this sum straight after, so the useful effect here is the timer reset.
        _curRemainHp = 0;
        for (int i = 0; i < m_len; i++)
        {
            _curRemainHp += monsters[i].BaseCtrl.Health;
        }

        Check();
    }

    private void Check()
    {
        var monsters = RoomDataManager.instance.GetPlayersBySkillTarget(PlayerCtrl.LocalPlayerInstance.ppData.TeamID, PlayerCtrl.LocalPlayerInstance.OwnerID, SkillTargetEnum.Enemy);
        _curRemainHp = 0;
        for (int i = 0; i < monsters.Count; i++)
        {
            _curRemainHp += monsters[i].BaseCtrl.Health;
        }

        // Both conditions are needed, because while budget remains more monsters can spawn and
        // raise the total.
        if (TotalHp <= 0 && _curRemainHp <= EndTotalHp)
        {
            SubMissionEnd();
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();
    }
}
