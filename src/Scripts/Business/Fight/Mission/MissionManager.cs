/*
 * Runs one level as a sequence of sub-missions. Init looks up the level, keeps or builds the
 * SubMission list, splits the level's battle experience across the sub-missions that yield it, and
 * drops the local player in above the start point. FixedUpdate then waits 1.5 seconds before
 * starting the first sub-mission. Each SubMission calls NextSubStep when it ends. NextSubStep
 * either starts the next one or, after the last, spawns the lottery, opens the door or ends the
 * mission. Init must run first, because it is what sets _curSubMission and _level.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// InitMissions casts MissionConfigData.MissonType straight to this enum, so declaration order
    /// is the numeric mapping: ClearAllMonster 0, ReachPos 1, Clock 2, ClearFixedMonster 3, Boss 4.
    /// Reordering changes which config rows build which sub-mission class.
    /// </summary>
    public enum MissionType
    {
        ClearAllMonster,//清场
        ReachPos,//进入某个区域
        Clock,//进入安全区
        ClearFixedMonster,//杀指定个数怪物
        Boss,
        GoldMission,
        TD,
        Guide_GoToPos
    }
    /// <summary>
    /// Stays null until Init runs, and FixedUpdate returns early while it is null.
    /// </summary>
    protected SubMission _curSubMission;
    public SubMission CurSubMission => _curSubMission;
    /// <summary>
    /// Set in the inspector. For story levels, InitMissions destroys these and replaces the array
    /// with sub-missions built from config.
    /// </summary>
    public SubMission[] Missions;

    public Transform RoleStartTrans;
    public Transform StartPoint;
    public Transform[] FixedPoints;
    public List<Transform> SpawnPoints;
    public Door Door;

    /// <summary>
    /// Cursor into Missions for the running sub-mission. Awake and Init both reset it to 0.
    /// </summary>
    private int _subMissionIndex;
    public int SubMissionIndex => _subMissionIndex;
    /// <summary>
    /// True only for a Boss-event level that is not the chapter's last. It is cleared when the
    /// lottery wheel spawns, so the wheel appears at most once per Init.
    /// </summary>
    private bool _hasLottery;

    /// <summary>
    /// _gameStart, _showFx and _curTime drive the one-shot arrival sequence in FixedUpdate. This
    /// class never resets them.
    /// </summary>
    private bool _gameStart;
    private bool _showFx;
    private float _curTime;

    private LevelData _level;
    /// <summary>
    /// Filled by ref from TriggerGameEvent and passed to the event window.
    /// </summary>
    private int _levelEvent;
    public LevelData LevelDt => _level;

    private int _levelId;
    public int LevelId => _levelId;

    private void Awake()
    {
        // Removes the scene object named "Main Camera" and hides the fixed points and the door
        // before anything else runs.
        DestroyImmediate(GameObject.Find("Main Camera"));
        for (int i = 0, iMax = FixedPoints.Length; i < iMax; i++)
        {
            FixedPoints[i].gameObject.SetActive(false);
        }
        _subMissionIndex = 0;
        Door.gameObject.SetActive(false);
    }

    /// <summary>
    /// 备份数据，防止加速器
    /// </summary>
    private void BackupData()
    {
        // Snapshots game progress as JSON into GameDataManager. Init calls it only in solo mode
        // for levels above 0.
        GameProgressData gpData = new GameProgressData();
        gpData.SaveData();
        GameDataManager.GameProgressData = JsonUtility.ToJson(gpData);
        DebugGame.Log(gpData, DebugColor.Purple);
    }

    public void Init(int levelId, int level)
    {
        // Rescans the A* graph for this level's geometry. The 5-unit nearest-node distance limits
        // how far off the graph a position may be and still snap to it.
        AstarPath.active.Scan();
        AstarPath.active.maxNearestNodeDistance = 5f;

        _levelId = levelId;

        // Must run before the next lines because it sets _level. The level id must exist in
        // RefLevelList, since _level.Chapter is read right after.
        InitMissions();

        _subMissionIndex = 0;
        int levelCount = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.GetLevelCount(_level.Chapter);
        // Example: in a chapter of 10 levels, a Boss-event level 5 gets a lottery, but level 10
        // does not.
        _hasLottery = _level.GameEvent.Equals("Boss") && level != levelCount;

        // Takes the array as InitMissions left it, so story levels start on their first
        // config-built sub-mission. FixedUpdate starts it, not Init.
        _curSubMission = Missions[_subMissionIndex];

        PlayerCtrl.LocalPlayerInstance.gameObject.SetActive(true);
        if (PlayerButtonEventReg.instance != null)
        {
            PlayerButtonEventReg.instance.SetActive(false);
        }
        PlayerCtrl.LocalPlayerInstance.modelEntity.Animator.Play("Arrive", 0, 0);
        // The player starts 20 units above RoleStartTrans, facing yaw 90, with IsGround false, so
        // it falls in while Arrive plays. The buttons hidden above come back only in FixedUpdate.
        PlayerCtrl.LocalPlayerInstance.transform.SetPositionAndRotation(RoleStartTrans.position + Vector3 .up * 20, Quaternion.Euler(0,90,0));
        PlayerCtrl.LocalPlayerInstance.Notify.broadcast((ushort)ProtocEnum.PlayerBroadcast.Arrive);
        PlayerCtrl.LocalPlayerInstance.IsGround = false;
        LoadingCanvas.Instance.OnClose();
        if (GameModeManager.Instance.GameMode is GameModeSolo && level > 0)
        {
            BackupData();
        }
    }

    /// <summary>
    /// Called from SubMission.SubMissionEnd. Example with three sub-missions: ending index 0 starts
    /// 1, ending 1 starts 2, and ending 2 pushes the index to 3 and falls into the end branch. The
    /// bound is read from GameModeManager.Instance.CurMission.
    /// </summary>
    public void NextSubStep()
    {
        _subMissionIndex++;
        if (_subMissionIndex <= GameModeManager.Instance.CurMission.Missions.Length - 1)
        {
            _curSubMission = Missions[_subMissionIndex];
            _curSubMission.SubMissionStart();
        }
        else
        {
            // Needs both the level's flag and GameDataManager.HasLottery == 1. It places the
            // pooled "Roundabout" 5 units in front of the door at height 20, facing the door's
            // yaw, and clears both flags. The door and mission end are left for a later call.
            if (_hasLottery && GameDataManager.HasLottery == 1)
            {
                PlayerCtrl.LocalPlayerInstance.Notify.broadcast((ushort)ProtocEnum.PlayerBroadcast.OpenConsole, true);
                _hasLottery = false;
                GameObject go = GamePool.instance.
                	GetGO("Roundabout", true,GamePool.PoolType.Model);
                Vector3 pos = Door.transform.position + Door.transform.forward * 5f;
                pos.y = 20f;
                go.transform.position = pos;
                go.transform.rotation = Quaternion.Euler(0f, Door.transform.eulerAngles.y, 0);
                go.GetComponent<LotteryModel>().Init(pos);
                GameDataManager.HasLottery = 0;
            }
            else
            {
                // Door still closed: this branch deals damage to the returned teammates, opens the
                // console, and then either opens the door or ends the mission.
                if (!Door.Open)
                {
                    //自己的队友死光
                    List<PlayerPrivateData> players =
                        RoomDataManager.instance.GetPlayersBySkillTarget(
                            PlayerCtrl.LocalPlayerInstance.ppData.TeamID, PlayerCtrl.LocalPlayerInstance.OwnerID,
                            SkillTargetEnum.Teammate, true);
                    int count = players.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Applies 999999 damage to each player the query returns.
                        players[i].BaseCtrl.OnDamage(999999, "");
                    }
                    
                    PlayerCtrl.LocalPlayerInstance.Notify.broadcast((ushort)ProtocEnum.PlayerBroadcast.OpenConsole, true);
                    LevelData nextLevel = 
                        BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_levelId + 1);
                    // If id _levelId + 1 is missing or belongs to another chapter, the mission
                    // ends here instead of the door opening.
                    if (nextLevel != null && nextLevel.Chapter == _level.Chapter)
                    {
                        Door.OpenDoor();
                    }
                    else
                    {
                        GameModeManager.Instance.GameMode.MissionEnd();
                    }
                }
                else
                {
                    // Door already open: stops the active skill, ends the mission, and sets
                    // HasLottery to 1. That flag is what lets a later Boss level take the lottery
                    // branch.
                    PlayerCtrl.LocalPlayerInstance.SkillComponent.StopActiveSkill();
                  
                    GameModeManager.Instance.GameMode.MissionEnd();
                    GameDataManager.HasLottery = 1;
                }
            }
        }

    }
    /// <summary>
    /// Arrival timeline. At 0.5 s it plays the pooled effect, the sound and the camera shake once
    /// at the player. At 1.5 s it picks how the level begins, re-enables input, turns on both aura
    /// effects and starts the current sub-mission. After that it does nothing. Time.deltaTime here
    /// returns the fixed step.
    /// </summary>
    private void FixedUpdate()
    {
        //传送完成后，角色落地
        if (_curSubMission == null) return;
        if (!_gameStart)
        {
            _curTime += Time.deltaTime;
            if (!_showFx && _curTime >= 0.5f)
            {
                _showFx = true;
                GamePool.instance.GetGO("109018", true, GamePool.PoolType.Effect).transform.position =
                    PlayerCtrl.LocalPlayerInstance.SelfTrans.position;

                MgrMusic.Instance.PlaySound(Vector3.zero,
                    "Effect_Combat_Start",
                    1, MgrMusic.SoundType.Sound2D);
                GameCamera.instance.ShakeCamera(0.3f, 0.3f);
            }


            if (_curTime >= 1.5f)
            {
                _gameStart = true;
                // Level 1 opens the skill panel, and a solo level whose TriggerGameEvent returns
                // true opens the event window. Only the last branch sets MissionStart here.
                // SubMission.CheckTime spawns nothing until the mode reaches that state.
                if (_level.Level == 1)
                {
                    GameModeManager.Instance.UIFightBase.SkillPanel2.OnOpen();
                }
                else if (GameModeManager.Instance.GameMode is GameModeSolo
                && (GameModeManager.Instance.GameMode as GameModeSolo).TriggerGameEvent(
                                                            _level, ref _levelEvent))
                {
                    GameModeManager.Instance.UIFightBase.WndEvent.OnOpen(_levelEvent);
                }
                else
                {
                    GameModeManager.Instance.GameMode.SetModeState(GameModeBase.ModeState.MissionStart);
                }

                if (PlayerButtonEventReg.instance != null)
                {
                    PlayerButtonEventReg.instance.SetActive(true);
                }
                (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).
                    Around_Outside.ActiveFx(true);
                (PlayerCtrl.LocalPlayerInstance.SkillComponent as SkillComponent_Normal).
                    Around_Inside.ActiveFx(true);
                _curSubMission.SubMissionStart();
            }
        }
        

    }

    /// <summary>
    /// Sums straight-line distances from StartPoint through each remaining ReachPos sub-mission in
    /// order, skipping other types. Example: with StartPoint at the origin and ReachPos points at
    /// (10,0,0) then (10,0,5), the result is 10 + 5 = 15.
    /// </summary>
    private float CalcPathLength()
    {
        float pathLength = 0;
        Vector3 lastPos = StartPoint.position;
        int missionCount = GameModeManager.Instance.CurMission.Missions.Length;        
        for (int i = _subMissionIndex; i < missionCount; i++)
        {
            SubMission_ReachPos mission = Missions[i] as SubMission_ReachPos;
            if (mission != null) 
            {
                float length = Vector3.Distance(mission.transform.position, lastPos);
                pathLength += length;
                lastPos = mission.transform.position;
            }
        }

        return pathLength;
    }
    /// <summary>
    /// Loads _level. Name-matched levels keep their inspector sub-missions, while story levels are
    /// rebuilt from config rows. Both paths then share experience out and point the camera at
    /// StartPoint.
    /// </summary>
    private void InitMissions()
    {
     
        _level = BaseRefDataSingleton<RefLevelList, LevelData>.Instance.Get(_levelId);

        // An unknown id leaves Missions as set in the inspector and skips the experience split and
        // the camera target.
        if (_level == null)
        {
            return;
        }
        List<SubMission> missionExpList = new List<SubMission>();

        //开启活动，无尽模式，测试等等
        int missionCount = Missions.Length;
        // Levels whose resource name matches keep their inspector sub-missions. Only those with a
        // nonzero HP budget, or Boss ones, take part in the experience split.
        if (_level.ResName.Contains("Endless") || _level.ResName.Contains("Test")
            || _level.ResName.Contains("_Guide") || _level.ResName.Contains("_TD")
            || _level.ResName.Contains("_Gold"))
        {
            for (int j = 0; j < missionCount; j++)
            {
                SubMission sm = Missions[j];
                if (sm != null)
                {
                    if (sm.TotalHp != 0 || sm is SubMission_Boss)
                    {
                        missionExpList.Add(sm);
                    }
                }
            }
            if (_level.ResName.Contains("_TD"))
            {
                for (int j = 0; j < missionCount; j++)
                {
                    SubMission sm = Missions[j];
                    if (sm != null)
                    {
                        // A sub-mission whose first region lists monster id 6 has its HP budget
                        // fixed at 36000 here. This runs after the experience list was built.
                        if (sm.RegionIds.Length > 0 && sm.RegionIds[0].MonsterId == 6)
                        {
                            sm.TotalHp = 36000;
                        }
                    }
                }
            }
        }
        //正式剧情副本
        else
        {
            //position
            StartPoint.position = ValueParseTool.ToVector(_level.CamStartPos, '|');
            RoleStartTrans.position = ValueParseTool.ToVector(_level.RoleStartPos, '|');

            //先清除原本的关卡
            for (int i = 0; i < missionCount; i++)
            {
                // Destroy is deferred to the end of the frame, but Missions is reassigned below,
                // so nothing here reads the old entries afterwards.
                Destroy(Missions[i].gameObject);
            }

            // Example: chapter 2, level 3 scans mission ids 2031 to 2040. Missing rows and rows
            // with MissonType -1 are skipped, and j numbers the created objects consecutively.
            int minId = _level.Chapter * 1000 + _level.Level * 10 + 1;
            int maxId = _level.Chapter * 1000 + _level.Level * 10 + 10;
            List<SubMission> subMissions = new List<SubMission>();
            int j = 1;
            for (int i = minId; i <= maxId; i++)
            {
                MissionConfigData subLevel = BaseRefDataSingleton<RefMissionConfigList, MissionConfigData>.Instance.Get(i);
                if (subLevel != null && subLevel.MissonType != -1)
                {
                    GameObject sGo = new GameObject("Mission" + j);
                    j++;
                    MissionType type = (MissionType)subLevel.MissonType;

                    // Only these five types are built. For any other type value, the new
                    // GameObject gets no component and is not added to subMissions.
                    switch (type)
                    {
                        case MissionType.ReachPos:
                            SubMission_ReachPos m1 = sGo.AddComponent<SubMission_ReachPos>();
                            m1.transform.parent = transform;
                            m1.Init(ValueParseTool.ToVector(subLevel.MissionParam, '|'),
                                subLevel.MonsterIds, subLevel.MaxRange, subLevel.TotalHp, subLevel.SpawnTime);
                            subMissions.Add(m1);
                            // Non-boss sub-missions share experience only if they have an HP
                            // budget, while Boss is always added.
                            if (subLevel.TotalHp != 0)
                            {
                                missionExpList.Add(m1);
                            }
                            break;

                        case MissionType.ClearFixedMonster:
                            SubMission_ClearFixedMonster m2 = sGo.AddComponent<SubMission_ClearFixedMonster>();
                            m2.transform.parent = transform;
                            int deadNum = ValueParseTool.ToInt(subLevel.MissionParam);
                            m2.Init(deadNum, subLevel.MonsterIds, subLevel.MaxRange, subLevel.TotalHp, subLevel.SpawnTime);
                            subMissions.Add(m2);
                            if (subLevel.TotalHp != 0)
                            {
                                missionExpList.Add(m2);
                            }
                            break;
                        case MissionType.Clock:
                            SubMission_Clock m3 = sGo.AddComponent<SubMission_Clock>();
                            m3.transform.parent = transform;
                            int second = ValueParseTool.ToInt(subLevel.MissionParam);
                            m3.Init(second, subLevel.MonsterIds, subLevel.MaxRange, subLevel.TotalHp, subLevel.SpawnTime);
                            subMissions.Add(m3);
                            if (subLevel.TotalHp != 0)
                            {
                                missionExpList.Add(m3);
                            }
                            break;
                        case MissionType.ClearAllMonster:
                            SubMission_ClearAllMonster m4 = sGo.AddComponent<SubMission_ClearAllMonster>();
                            m4.transform.parent = transform;
                            m4.Init(subLevel.MonsterIds, subLevel.MaxRange, subLevel.TotalHp, subLevel.SpawnTime);
                            subMissions.Add(m4);
                            if (subLevel.TotalHp != 0)
                            {
                                missionExpList.Add(m4);
                            }
                            break;
                        case MissionType.Boss:
                            SubMission_Boss m5 = sGo.AddComponent<SubMission_Boss>();
                            m5.transform.parent = transform;
                            // MissionParam is split on '|' into a boss id and a ':'-separated
                            // position, so it needs at least two parts.
                            string[] bossArray = ValueParseTool.ToStrs(subLevel.MissionParam, '|');
                            int bossId = ValueParseTool.ToInt(bossArray[0]);
                            Vector3 bossPos = ValueParseTool.ToVector(bossArray[1], ':');
                            m5.Init(bossId, bossPos, subLevel.MonsterIds,
                                subLevel.MaxRange, subLevel.TotalHp, subLevel.SpawnTime);

                            subMissions.Add(m5);
                            missionExpList.Add(m5);
                            break;
                    }
                }
            }

            // Appends a final ClearAllMonster with no monsters, zero range and zero HP budget. Its
            // name continues the numbering after the config-built ones.
            GameObject exitGo = new GameObject("Mission" + (subMissions.Count + 1));
            SubMission_ClearAllMonster m9 = exitGo.AddComponent<SubMission_ClearAllMonster>();
            m9.transform.parent = transform;
            m9.Init("", 0f, 0, "");
            subMissions.Add(m9);

            Missions = subMissions.ToArray();
            // With more than two entries, the warning goes on the last config-built sub-mission,
            // which sits just before the appended one. With exactly two, the single built one has
            // it off.
            if (Missions.Length > 2)
            {
                Missions[Missions.Length - 2].ShowWarnning = true;
            }
            else if (Missions.Length == 2)
            {
                Missions[0].ShowWarnning = false;
            }
        }

        // The first count-1 sub-missions share 75% of BattleExp evenly, and the last gets 25%.
        // Example: count 3 and BattleExp 0.3 give percent 0.375 and shares of 0.1125 starting at
        // the slider value s and at s+0.1125, then 0.075 at s+0.225, for a total of 0.3.
        int count = missionExpList.Count;
        if (count > 1)
        {
            float percent = 0.75f / (count - 1);
            for (int i = 0; i < count; i++)
            {
                if (i == count-1)
                {
                    missionExpList[i].IsLastMap = true;
                    missionExpList[i].StartExpPercent = WndGameConsole.Instance.mono.slider.value + _level.BattleExp * 0.75f;
                    missionExpList[i].ExpPercent = _level.BattleExp * 0.25f;
                }
                else
                {
                    missionExpList[i].StartExpPercent = 
                        WndGameConsole.Instance.mono.slider.value + _level.BattleExp * percent * i;
                    missionExpList[i].ExpPercent = _level.BattleExp * percent;
                }
            }
        }
        else if (count == 1)
        {
            missionExpList[0].IsLastMap = true;
            missionExpList[0].StartExpPercent = WndGameConsole.Instance.mono.slider.value;
            missionExpList[0].ExpPercent = _level.BattleExp;
        }
        GameCamera.instance.SetTarget(GameModeManager.Instance.CurMission.StartPoint);
    }
}
