/*
 * Spawns rows of flying monsters from a text grid at a fixed interval. Start reads the grid with
 * the last line first, counts the marked cells, and in gold missions gives the player an
 * invincible buff with no time limit. Each tick uses one row. _curRemainHp tracks the hp spawned
 * minus the max health of any player who dies. The mission ends after the last row is used, or
 * once the budget and _curRemainHp both reach zero.
 */
using System.Collections.Generic;
using UnityEngine;

//黄金计划
public class SubMission_GoldMission : SubMission
{
    public TextAsset MonsterSpawnConfig;
    public float StartAxisY;

    private int _monsterCount;
    private int _curRemainHp;
    private int _spawnIndex;
    /// <summary>
    /// Rows are kept in spawn order, so the file's last non-empty line is row 0.
    /// </summary>
    private List<string> _monsterConfig;

    public override void SubMissionStart()
    {
        base.SubMissionStart();
        _curRemainHp = 0;

        string[] spawnInfo = ValueParseTool.ToStrs(MonsterSpawnConfig.text, '\n');
        int configLen = spawnInfo.Length;
        _monsterConfig = new List<string>();
        for (int i = 0; i < configLen; i++)
        {
            string configInfo = spawnInfo[configLen - 1 - i];
            if (!string.IsNullOrEmpty(configInfo))
            {
                string[] configs = ValueParseTool.ToStrs(configInfo, ',');
                int len = configs.Length;
                for (int j = 0; j < len; j++)
                {
                    // A cell counts if it contains the character '1'. SpawnMonster uses the same
                    // test, so the count matches the monsters spawned.
                    if (configs[j].Contains("1"))
                    {
                        _monsterCount++;
                    }
                }

                _monsterConfig.Add(configInfo);
            }
        }

        if (IsGoldMission)
        {
            SkillEffect invincible = new SkillEffect()
            {
                skillId = PlayerCtrl.LocalPlayerInstance.OwnerID + "_" + SkillEffectType.Invincible,
                effectType = SkillEffectType.Invincible,
                buffTarget = SkillEffect.BuffTargetType.Atker,
                effectInterval = -1f,
                effectTime = -1f,
                buffProbability = 100,
                SuperpositionMax = 1,
                FxName = "109023"
            };
            PlayerCtrl.LocalPlayerInstance.SkillEffectSelfCheck(new List<SkillEffect>() { invincible });
        }
    }

    protected override void Update()
    {
        if (_missionState != MissionState.Start)
        {
            return;
        }

        CheckTime();

        if (TotalHp <= 0 && _curRemainHp <= 0)
        {
            SubMissionEnd();
        }
    }
    
    protected override void SpawnMonster(Vector3 spawnPoint, out int hp)
    {
        if (TotalHp <= 0)
        {
            hp = 0;
            return;
        }

        hp = 0;
        // One call spawns a whole row. Marked column i spawns at SpawnPoints[i], so a row needs no
        // more columns than there are spawn points.
        string[] canSpawn = ValueParseTool.ToStrs(_monsterConfig[_spawnIndex], ',');
        int len = canSpawn.Length;
        for (int i = 0; i < len; i++)
        {
            if (canSpawn[i].Contains("1"))
            {
                MonsterData monsterData = RefMonsterList.Instance.Get(RegionIds);
                if (monsterData != null)
                {
                    // hp ends up as the last monster's value, and each monster's hp is also added
                    // to _curRemainHp.
                    hp = monsterData.Hp;
                    TotalHp = Mathf.Max(0, TotalHp - hp);
                    var p = RoomDataManager.instance.CreateMonster(monsterData, SpawnPoints[i].position, new Vector3(0, StartAxisY, 0), hp, true);
                    p.ppData.PlayerScore = Mathf.Max(1, Mathf.CeilToInt((float)hp / 1000));
                    // Every monster gets an equal share. For example, ExpPercent 0.5 over 10
                    // monsters gives 0.05 each.
                    p.ppData.ExpPercent = ExpPercent / _monsterCount;
                    p.gameObject.layer = 19;//飞行单位layer
                    _curRemainHp += hp;
                }
                else
                {
                    hp = 0;
                }
            }
        }

        _spawnIndex++;

        // Ends as soon as the last row has spawned, even while monsters are still alive.
        if (_spawnIndex > _monsterConfig.Count - 1)
        {
            SubMissionEnd();
        }
    }

    /// <summary>
    /// Replaces the base timing. It spawns every SpawnRangeTime.x seconds while the mode is in
    /// MissionStart and budget remains.
    /// </summary>
    public override void CheckTime()
    {
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart || TotalHp <= 0)
        {
            return;
        }

        if (Time.time > _nextSpawnTime)
        {
            int hp;
            _nextSpawnTime = Time.time + SpawnRangeTime.x;//不会再flag刷新
            SpawnMonster(Vector3.zero, out hp);
        }
    }

    public override void PlayerDie(string playerId)
    {
        base.PlayerDie(playerId);

        PlayerPrivateData pd = RoomDataManager.instance.GetPlayerDataByPlayerId(playerId);
        if (pd != null)
        {
            // Subtracts the dead unit's max health, whoever the unit is.
            _curRemainHp -= pd.playerMaxHealth;
        }
    }

    public override void SubMissionEnd()
    {
        base.SubMissionEnd();
    }
}
