/*
 * Guide step that spawns monsters from a shared hp budget and ends once TotalHp reaches 0.
 */
using DG.Tweening;
using SkillTrigger;
using System;
using UnityEngine;

public class SubMission_GuideSpawn : SubMission_GuideBase
{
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

        if (TotalHp <= 0)
        {
            SubMissionEnd();
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();
    }

    protected override void SpawnMonster(Vector3 spawnPoint, out int hp)
	{
        // When the budget is used up, nothing spawns and the reported hp is 0.
        if (TotalHp <= 0)
        {
            hp = 0;
            return;
        }

        hp = GetRandomHp();

        MonsterData monsterData = null;

        // A result of -1 takes a monster by RegionIds, falls back to id 1, and uses that monster's
        // own Hp.
        if (hp == -1)
        {
            monsterData = RefMonsterList.Instance.Get(RegionIds);
            if (monsterData == null)
            {
                monsterData = RefMonsterList.Instance.Get(1);
            }
            hp = monsterData.Hp;
        }
        else
        {
            monsterData = RefMonsterList.Instance.GetByHp(hp, RegionIds);
        }

        // The deduction happens here whether or not a monster is found below.
        TotalHp = Mathf.Max(0, TotalHp - hp);

        if (monsterData != null)
        {
            Quaternion q = Quaternion.LookRotation(spawnPoint - GameModeManager.Instance.CurMission.StartPoint.position);
            // The monster faces away from the start point, with a random yaw offset between -75
            // and 75 degrees.
            PlayerCtrl ctrl = RoomDataManager.instance.CreateMonster(monsterData, spawnPoint, new Vector3(0, q.eulerAngles.y + RandomTool.Range(-75, 75), 0), hp, false);
            // hp / 10 is integer division done before rounding, so 95 hp gives a score of 9.
            ctrl.ppData.PlayerScore = Mathf.CeilToInt(hp / 10);
            // The experience share follows this monster's part of the original budget: 200 of 1000
            // hp gets 0.2 of ExpPercent.
            ctrl.ppData.ExpPercent = (hp * 1f / _bakeupTotalHp) * ExpPercent;
        }
        else
        {
            hp = 0;
        }
    }
}
