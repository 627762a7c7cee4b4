/*
 * Keeps the base spawning running through CheckTime and ends after TotalTime seconds of Update
 * since start.
 */
using UnityEngine;

//时间计时挑战，存活XX秒
public class SubMission_Clock : SubMission
{
	public float TotalTime = 10f;

    private float _curTime;

    public void Init(float time, string monsterIds, float maxRange, int totalHp, string spawnTime)
    {
        TotalTime = time;

        SetBasicConfig(monsterIds, maxRange, totalHp, spawnTime);
    }

    public override void SubMissionStart()
    {
        base.SubMissionStart();
        // Reset on each start so that a reused instance counts from zero.
        _curTime = 0;
    }

    protected override void Update()
    {
        if (_missionState != MissionState.Start)
        {
            return;
        }

        CheckTime();
        _curTime += Time.deltaTime;

        if (_curTime >= TotalTime)
        {
            SubMissionEnd();
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();
    }
}
