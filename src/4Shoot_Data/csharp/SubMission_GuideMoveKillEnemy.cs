/*
 * After the move step's setup, spawns one MonsterId monster at the first spawn point. The step
 * ends once that monster is dead or gone.
 */
using UnityEngine;

public class SubMission_GuideMoveKillEnemy : SubMission_GuideMove
{
	public int MonsterId;
	public int MonsterHp;

    private PlayerCtrl _enemy;
    private float _time;

    public override void SubMissionStart()
    {
        base.SubMissionStart();

        int hp;
        SpawnMonster(SpawnPoints[0].position, out hp);
    }

    protected override void SpawnMonster(Vector3 spawnPoint, out int hp)
    {
        hp = MonsterHp;

        MonsterData monsterData = null;

        monsterData = RefMonsterList.Instance.Get(MonsterId);
        if (monsterData != null)
        {
            Quaternion ro = Quaternion.Euler(0, -90, 0);//向左
            _enemy = RoomDataManager.instance.CreateMonster(monsterData, spawnPoint, new Vector3(0, ro.eulerAngles.y, 0), hp);
            // Integer division happens first, so MonsterHp 95 gives 9.
            _enemy.ppData.PlayerScore = Mathf.CeilToInt(hp / 10);
            _enemy.ppData.ExpPercent = ExpPercent;
        }
        else
        {
            hp = 0;
        }
    }

    /// <summary>
    /// Replaces the move step's Update, so reaching Destination does not end this step.
    /// </summary>
    protected override void Update()
    {
        if (_missionState != MissionState.Start)
        {
            return;
        }

        _time += Time.deltaTime;

        if (_enemy != null && !_enemy.HasDead)
        {
            // Slides the enemy from the spawn point to Destination over one second. Lerp clamps,
            // so the enemy stays at Destination afterwards.
            _enemy.SelfTrans.position = Vector3.Lerp(SpawnPoints[0].position, Destination.position, _time / 1.0f);
        }

        if (_enemy == null || _enemy.HasDead)
        {
            SubMissionEnd();
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();

        GameModeManager.Instance.UIFightBase.WndGuide.ActiveHand(false);
    }
}
