/*
 * Base behaviour for one step of a level. MissionManager sets its HP budget, range, monster list,
 * spawn interval and experience share, then starts it with SubMissionStart. When called, CheckTime
 * waits for MissionStart mode and the spawn timer, finds a point with GetSpawnPoint, and spends
 * part of TotalHp in SpawnMonster. Each monster carries an experience share in proportion to its
 * HP, which PlayerDie pushes to the slider. SubMissionEnd hands control back to NextSubStep once
 * per start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static MissionManager;

/// <summary>
/// 作为ID和生成数量的数组对象
/// </summary>
[System.Serializable]
public class RegionId
{
    /// <summary>
    /// Filled from "id:limit" pairs by SetBasicConfig. LimitCount keeps -1 unless config or the
    /// inspector sets it.
    /// </summary>
    public int MonsterId;
    public int LimitCount = -1;
}

public abstract class SubMission : MonoBehaviour
{
    [Header("随机血量")]
    public bool RandomHp = true;
    /// <summary>
    /// Upper cap for random HP: the maximum GetMaxHp reports for RegionIds, or 3000 when there are
    /// none.
    /// </summary>
    protected int _maxHp = 3000;
    protected MissionState _missionState;
    /// <summary>
    /// x and y are the minimum and maximum seconds between spawn attempts.
    /// </summary>
    public Vector2 SpawnRangeTime;
    public float MaxRange;
    protected float _nextSpawnTime;
    /// <summary>
    /// Remaining HP budget. SpawnMonster subtracts each monster's HP, and CheckTime stops spawning
    /// at 0.
    /// </summary>
    public int TotalHp;
    protected Transform _centerPoint;
    public Transform[] SpawnPoints;
    [Header("金币关卡")]
    public bool IsGoldMission;

    [Tooltip("怪物ID区间")]
    public RegionId[] RegionIds;
    /// <summary>
    /// Set when any SpawnPoints entry is null. GetSpawnPoint then falls back to the physics search.
    /// </summary>
    protected bool error;

    public bool ShowWarnning;

    [HideInInspector]
    public float StartExpPercent;
    [HideInInspector]
    public float ExpPercent;
    [HideInInspector]
    public bool IsLastMap;


    /// <summary>
    /// The budget at configuration time, used as the denominator for each monster's experience
    /// share. Start fills it only if SetBasicConfig has not.
    /// </summary>
    protected int _bakeupTotalHp;
    protected virtual void Start()
    {
        if (_bakeupTotalHp == 0)
        {
            _bakeupTotalHp = TotalHp;
        }
    }

    /// <summary>
    /// spawnTime is "min|max" and monsterIds is "id:limit|id:limit". For example, "101:3|102:5"
    /// gives two RegionIds. An empty monsterIds keeps the inspector RegionIds.
    /// </summary>
    public void SetBasicConfig(string monsterIds, float maxRange, int totalHp, string spawnTime)
    {
        if (!string.IsNullOrEmpty(spawnTime))
        {
            float[] range = ValueParseTool.ToFloats(spawnTime, '|');
            SpawnRangeTime = new Vector2(range[0], range[1]);
        }

        TotalHp = totalHp;
        _bakeupTotalHp = totalHp;
        MaxRange = maxRange;

        if (!string.IsNullOrEmpty(monsterIds))
        {
            string[] regionArray = ValueParseTool.ToStrs(monsterIds, '|');
            int count = regionArray.Length;

            List<RegionId> regList = new List<RegionId>();
            for (int i = 0; i < count; i++)
            {
                RegionId region = new RegionId();
                int[] reg = ValueParseTool.ToInts(regionArray[i], ':');
                region.MonsterId = reg[0];
                region.LimitCount = reg[1];
                regList.Add(region);
            }
            RegionIds = regList.ToArray();
        }
        if (RegionIds != null)
        {
            _maxHp = BaseRefDataSingleton<RefMonsterList, MonsterData>.
                Instance.GetMaxHp(RegionIds);
        }
        else
        {
            _maxHp = 3000;
        }
    }

    /// <summary>
    /// 展示警告ui
    /// </summary>
    protected virtual void ShowWarningUI(float warningTm = 1.5f, float moveTm = 1f)
    {
        WndGameConsole.Instance.ShowWarning(true);
        MgrMusic.Instance.PlaySound(Vector3.zero,
            "Effect_Combat_Warning",
           1, MgrMusic.SoundType.Sound2D);

        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.SetActive(false);
        }
        Timer.AddTimer(warningTm, "warning", false, false).OnCompleted(HideWarning);
    }

    /// <summary>
    /// 隐藏警告ui
    /// </summary>
    protected void HideWarning()
    {
        WndGameConsole.Instance.ShowWarning(false);
    }

    /// <summary>
    /// Resets the state so SubMissionEnd can fire again. It flags null spawn points before the
    /// warning is shown.
    /// </summary>
    public virtual void SubMissionStart()
    {
        _missionState = MissionState.Start;

        _centerPoint = PlayerCtrl.LocalPlayerInstance.transform;

        if (SpawnPoints != null)
        {
            for (int i = 0, iMax = SpawnPoints.Length; i < iMax; i++)
            {
                if (SpawnPoints[i] == null)
                {
                    error = true;

                    Debug.LogError("有出生点是空的，会报错");
                }
            }
        }

        if (ShowWarnning)
        {
            ShowWarningUI();
        }
    }

    /// <summary>
    /// Only a character whose MonsterId matches a listed region updates the slider, with the
    /// ExpPercent that SpawnMonster stored on it. The first match ends the search.
    /// </summary>
    public virtual void PlayerDie(string playerId)
    {
        CharacterBaseCtrl baseCtrl = RoomDataManager.instance.GetPlayerCtrl(playerId);
        if (baseCtrl != null)
        {
            if (RegionIds != null)
            {
                int count = RegionIds.Length;
                for (int i = 0; i < count; i++)
                {
                    if (RegionIds[i].MonsterId == baseCtrl.ppData.MonsterId)
                    {
                        WndGameConsole.Instance.SetSlider(baseCtrl.ppData.ExpPercent);
                        return;
                    }
                }
            }
        }
    }
    protected virtual void Update()
    {
    }

    /// <summary>
    /// 随机血量
    /// </summary>
    protected virtual int GetRandomHp()
    {
        // -1 tells SpawnMonster that random HP is off. Otherwise the value is drawn from 100 up to
        // the smaller of _maxHp and TotalHp.
        int rHp = -1;

        if (RandomHp)
        {
            rHp = RandomTool.Range(100, Mathf.Min(_maxHp, TotalHp));
        }

        return rHp;
    }

    /// <summary>
    /// 刷怪
    /// </summary>
    protected virtual void SpawnMonster(Vector3 spawnPoint, out int hp)
    {
        if (TotalHp <= 0)
        {
            hp = 0;
            return;
        }

        // In both branches the final hp comes from the chosen monster's Hp..TopHp range, so
        // GetRandomHp's value only selects the branch.
        hp = GetRandomHp();

        MonsterData monsterData = null;

        if (hp == -1)
        {
            monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(RegionIds);
            if (monsterData == null)
            {
                // Falls back to monster id 1 when RegionIds match nothing.
                monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(1);
            }
            hp = RandomTool.Range(monsterData.Hp, monsterData.TopHp);
        }
        else
        {
            monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(RegionIds);

            if (monsterData == null)
            {
                monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(1);
            }

            hp = RandomTool.Range(monsterData.Hp, monsterData.TopHp);
        }
        // Example: a budget of 5000 and hp 1800 leave 3200, and hp 6000 clamps the budget to 0.
        TotalHp = Mathf.Max(0, TotalHp - hp);

        //出生的怪物必须目标锥形区域内
        if (monsterData != null)
        {
            // The yaw points from StartPoint toward the spawn point, offset randomly by up to 75
            // degrees either way.
            Quaternion rotation = Quaternion.LookRotation(spawnPoint - GameModeManager.Instance.CurMission.StartPoint.position);

            Vector3 rot = new Vector3(
                            0, rotation.eulerAngles.y + RandomTool.Range(-75, 75), 0);
            PlayerCtrl ctrl = RoomDataManager.instance.CreateMonster(monsterData,
            spawnPoint, rot, hp, true);
            // Score is MaxHealth/2000 rounded up and clamped to 1..20. For example, 4500 gives 3
            // and 50000 gives 20.
            ctrl.ppData.PlayerScore = Mathf.Clamp(Mathf.CeilToInt(ctrl.MaxHealth * 1f / 2000f), 1, 20);
            // Example: hp 1800 against a budget of 6000 with ExpPercent 0.1 gives 0.03.
            ctrl.ppData.ExpPercent = hp * 1f / _bakeupTotalHp * ExpPercent;            
        }
        else
        {
            hp = 0;
        }
    }

    /// <summary>
    /// The state guard makes repeated calls call NextSubStep only once until SubMissionStart runs
    /// again.
    /// </summary>
    public virtual void SubMissionEnd()
    {
        if (_missionState != MissionState.End)
        {
            _missionState = MissionState.End;
            //修复经验条
            if (IsLastMap)
            {
                // The last experience-bearing sub-mission snaps the slider to its exact end value,
                // absorbing any drift from the per-monster shares.
                WndGameConsole.Instance.SetAbsSlider(StartExpPercent + ExpPercent);
            }
            
            GameModeManager.Instance.CurMission.NextSubStep();
        }
    }

    /// <summary>
    /// A zero vector from GetSpawnPoint means no point was found, so no spawn happens until the
    /// next interval.
    /// </summary>
    public virtual void CheckTime()
    {
        if (GameModeManager.Instance.GameMode.ModeState1 != 
            GameModeBase.ModeState.MissionStart ||
            TotalHp <= 0) return;

        if (Time.time > _nextSpawnTime)
        {
            Vector3 spawnPoint = GetSpawnPoint();
            int hp = 0;
            if (spawnPoint != Vector3.zero)
            {
                SpawnMonster(spawnPoint, out hp);
            }
        }
    }

    //刷新怪物出生位置
    public virtual Vector3 GetSpawnPoint()
    {
        // The timer is rescheduled before a point is searched for, so a failed search still waits
        // a full interval.
        _nextSpawnTime = Time.time + RandomTool.Range(SpawnRangeTime.x, SpawnRangeTime.y);

        int length = 0;

        if (SpawnPoints != null)
        {
            length = SpawnPoints.Length;
        }

        Vector3 point = Vector3.zero;

        if (!error && length > 0)
        {
            int randomIndex = RandomTool.Range(0, length);
            point = SpawnPoints[randomIndex].position;
        }
        else
        {
            List<Transform> allTrans = new List<Transform>();
            // Fallback: a downward sphere cast of radius 18 around StartPoint at height 2.25 on
            // layer mask 1024. It collects SpawnPointConfig points within 18 units horizontally of
            // StartPoint.
            float radius = 18f;
            Vector3 pos = GameModeManager.Instance.CurMission.StartPoint.position;
            pos.y = 2.25F;
            RaycastHit[] rs = Physics.SphereCastAll(pos, radius, Vector3.down,
                0.5f, 1024);

            int count = rs.Length;
            for (int i = 0; i < count; i++)
            {
                SpawnPointConfig sp = rs[i].collider.GetComponent<SpawnPointConfig>();                
                if (sp != null)
                {
                    int maxSpCount = sp.SpawnPoints.Length;
                    for (int j = 0; j < maxSpCount; j++)
                    {
                        Vector3 v3 = sp.SpawnPoints[j].position - GameModeManager.Instance.CurMission.StartPoint.position;
                        v3.y = 0;
                        if (Vector3.SqrMagnitude(v3) <= radius * radius)
                        {
                            allTrans.Add(sp.SpawnPoints[j]);
                        }
                    }
                }
            }

            // The camera wall's points are always added, so CamWall must carry a SpawnPointConfig.
            SpawnPointConfig sp1 = GameCamera.instance.CamWall.GetComponent<SpawnPointConfig>();
            allTrans.AddRange(sp1.SpawnPoints);

            int count1 = allTrans.Count;
            if (count1 > 0)
            {
                int randomIndex = RandomTool.Range(0, count1);
                point = allTrans[randomIndex].transform.position;
                // Fallback points have their height forced to 0.8.
                point.y = 0.8f;
            }
        }

        return point;
    }

    /// <summary>
    /// Forwards the dropped gold and its world position to the console's reward display.
    /// </summary>
    public void MonsterDie(Vector3 pos, int gold)
    {
        //获取金币
        WndGameConsole.Instance.AddGold(RewardType.Gold, pos, gold);
    }
}
