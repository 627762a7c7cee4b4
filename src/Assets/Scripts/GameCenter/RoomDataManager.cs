/*
 * Holds per-character data for a match room and answers lookups over it. PlayerPrivateData carries
 * one character's stats, skill lists, scores and equipment effect counts. RoomDataManager is a
 * scene singleton set in Awake. It keeps _list in insertion order, allPlayer_Dic keyed by owner
 * ID, OneTeamPlayer_Dic grouping PlayerCtrl by SideID, and allInitPlayer_Dic, which Start builds
 * from room properties. Query methods scan these collections for targets, teammates, enemies, and
 * the nearest or weakest character. CreateMonster and CreateGhost build a GameObject with a
 * controller, fill a PlayerPrivateData, and call Init and then InitAI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using GCenter.Pun;

/// <summary>
/// The same instance is stored by reference in both _list and allPlayer_Dic, and BaseCtrl points
/// back to the controller that owns it.
/// </summary>
public class PlayerPrivateData
{
    public string NickName = "";
    public float MoveSpeed = 3;
    public int Level = 1;
    public CharacterBaseCtrl BaseCtrl;
    public string PlayerID;
    public int ModelId;//角色模型id
    public int MonsterId;//怪物Id
    public float BaseRadius;
    public float ModelRadius;//角色模型半径
    public int TeamID;
    public int PlayerScore;
    public bool isRobot;
    public bool isCreated;//防止遥杆没松开，操作到死亡的人
    public int Attack = 0;
    public int Defense = 0;
    public bool AutoSkillAI = false;
    public Vector3 BuffOffset;//特效挂点偏移量
    public int playerMaxHealth = 100;
    public float ExpPercent = .0f;
    public int wasKilledTime = 0;//被击杀次数,用于复仇系统
    public int ContinuousKill = 0;//连续击杀
    public List<int> SkillIDList = new List<int>();
    public List<string> RuneSkillIDList = new List<string>();
    public List<int> passiveSkillIdList = new List<int>();
    public List<string> PassiveSkillList = new List<string>();//符文传入的技能列表
    public int heroPassiveSkillID;//英雄被动技能ID
    public int PassivePoint;// 英雄被动技能点积累
    public string DeadFx;//死亡特效
    /// <summary>
    /// ToString reads index 0 as kills, index 1 as deaths and index 2 as assists.
    /// </summary>
    public int[] ScoreArray = new int[3] { 0, 0, 0 };//分数只能叠加
    public static int BaseHealth = 100;

    /// <summary>
    /// Only the kill streak is reset on reborn; scores and wasKilledTime are kept.
    /// </summary>
    public void OnReborn()
    {
        ContinuousKill = 0;
    }

    public override string ToString()
    {
        return NickName + "\t\t" + "击杀:" + ScoreArray[0] + "\t" + "死亡:" + ScoreArray[1] + "\t" + "助攻:" + ScoreArray[2];
    }

    #region 装备效果
    /// <summary>
    /// Stays null until the first AddEquipPassiveSkill call creates it.
    /// </summary>
    Dictionary<string, int> dicEquipEffect;
    #endregion

    public PlayerPrivateData() { }

    public PlayerPrivateData(JsonValue _json)
    {
    }
    public JsonValue ToJson()
    {
        return null;
    }
    /// <summary>
    /// Repeated adds of the same skill ID increment its count, so adding one ID twice stores 2.
    /// </summary>
    public void AddEquipPassiveSkill(string skillId)
    {
        if (dicEquipEffect == null)
        {
            dicEquipEffect = new Dictionary<string, int>();
        }

        if (dicEquipEffect.ContainsKey(skillId))
        {
            dicEquipEffect[skillId]++;
        }
        else
        {
            dicEquipEffect[skillId] = 1;
        }
    }

    /// <summary>
    /// Read-and-clear: the entry is removed once it is returned. After two adds the first call
    /// returns 2 and the next returns 0; an unknown ID or a never-created dictionary also gives 0.
    /// </summary>
    public int GetEquipPassiveSkill(string skillId)
    {
        int i = 0;
        if (dicEquipEffect != null && dicEquipEffect.ContainsKey(skillId))
        {
            i = dicEquipEffect[skillId];
            dicEquipEffect.Remove(skillId);
        }
        return i;
    }
}

public class RoomDataManager : MonoBehaviour
{
    /// <summary>
    /// Start compares the first three characters of each room property key with this prefix.
    /// </summary>
    public const string ID_Tick = "ID_";
    public const string Partner_Tick = "Partner_";
    /// <summary>
    /// Holds whichever RoomDataManager ran Awake last.
    /// </summary>
    public static RoomDataManager instance;
    [HideInInspector]
    public Dictionary<string, PlayerPrivateData> allPlayer_Dic = new Dictionary<string, PlayerPrivateData>();
    /// <summary>
    /// Only AddPlayer fills this; AddGamePlayer and both remove methods leave it unchanged.
    /// </summary>
    private Dictionary<int, List<PlayerCtrl>> OneTeamPlayer_Dic = new Dictionary<int, List<PlayerCtrl>>();//一队玩家（八强赛阶段一个英雄一队）
    /// <summary>
    /// Filled once in Start and read only by IsTeamMate and by the fallback in
    /// GetPlayerDataByPlayerId.
    /// </summary>
    private Dictionary<string, PlayerPrivateData> allInitPlayer_Dic = new Dictionary<string, PlayerPrivateData>();//最开始给的数据
    [HideInInspector]
    public PlayerCtrl firstPC;

    public GUIStyle textStyle;
    public GUIStyle deathMsgStyle;
    private bool onDeath = false;
    private bool showDeathMsg = false;

    [HideInInspector]
    public bool InitDown = false;//初始化成功
    private Dictionary<string, int> playerLastPing_Dic = new Dictionary<string, int>();
    private Dictionary<string, int> playerSamePingCounter_Dic = new Dictionary<string, int>();
    /// <summary>
    /// GetAllPlayerData hands out this same list, so callers see later additions and removals.
    /// </summary>
    private List<PlayerPrivateData> _list = new List<PlayerPrivateData>();
    private string masterName = "";
    private int ChangeMasterPing = 150;
    private int ChangeMasterDelayCount = 3;
    /// <summary>
    /// 排行榜显示人数
    /// </summary>
    [HideInInspector]
    public int RankShowCount = 10;
    /// <summary>
    /// A value of 0 means the count has not been taken yet; see TrulyPlayerCount.
    /// </summary>
    private int RoomTrulyPlayerCount = 0;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        BaseRefDataSingleton<RefAIConfigList, AIConfigData>.Instance.ResetAIConfig();
        // Font sizes are scaled against a 1080-pixel-tall reference: a size of 30 on a 720-pixel
        // screen becomes 20.
        textStyle.fontSize = (int)(textStyle.fontSize * (Screen.height / 1080f));
        deathMsgStyle.fontSize = (int)(deathMsgStyle.fontSize * (Screen.height / 1080f));

   
        foreach (KeyValuePair<string, string> kv in GCenterNetwork.CurrentRoom.CustomProperties)
        {
            string key = kv.Key.ToString();
            // Every custom property key must be at least three characters long, because
            // Substring(0, 3) throws on a shorter key.
            if (key.Substring(0, 3) == ID_Tick)
            {
                if (kv.Value != null)
                {
                    string value = kv.Value.ToString();
                    DebugGame.Log("RoomDataInit获取到房间初始化列表数据：\n" + value, DebugColor.Null);
                    // Each value is parsed to JSON and passed to the PlayerPrivateData JsonValue
                    // constructor.
                    PlayerPrivateData ppLocalPlayerData = new PlayerPrivateData(JsonUtilityPlus.ToObjectFromJS(value));
                    allInitPlayer_Dic.Add(key, ppLocalPlayerData);
                }
                else
                {
                    DebugGame.Log("获取到房间初始化列表数据为空：" + key, DebugColor.Null);
                }
            }
        }
        // Marks that the initial room dictionary is built.
        InitDown = true;
        bool isOpenGuide = GameDataManager.IsOpenGuide;
        // The default of 888 means the event was never sent. Storing 1 afterwards keeps the
        // Init_Combat report to a single send as long as PlayerPrefs persist.
        if (PlayerPrefs.GetInt("ReportType_Init_Combat", 888) == 888)
        {
            EventReportManager.Ins.Report(ReportType.Init_Combat, "Game");
            PlayerPrefs.SetInt("ReportType_Init_Combat", 1);
        }
    }


    /// <summary>
    /// When an owner ID is already registered, the dictionary entry is replaced by the newer data.
    /// An older data object can therefore remain in _list alongside the new one.
    /// </summary>
    public void AddGamePlayer(CharacterBaseCtrl pc)
    {
        if (!_list.Contains(pc.ppData))
        {
            _list.Add(pc.ppData);
        }

        if (!allPlayer_Dic.ContainsKey(pc.OwnerID))
        {
            allPlayer_Dic.Add(pc.OwnerID, pc.ppData);
        }
        else
        {
            allPlayer_Dic[pc.OwnerID] = pc.ppData;
        }
    }

    /// <summary>
    /// Removes the data from _list and allPlayer_Dic but not from OneTeamPlayer_Dic.
    /// </summary>
    public void RemoveGamePlayer(CharacterBaseCtrl gamePlayer)
    {
        if (_list.Contains(gamePlayer.ppData))
        {
            _list.Remove(gamePlayer.ppData);
        }
        RemovePlayer(gamePlayer.OwnerID);
    }

    /// <summary>
    /// Does a linear scan of _list and returns the first entry whose controller has this owner ID.
    /// Every entry is expected to have a BaseCtrl.
    /// </summary>
    public CharacterBaseCtrl GetGamePlayer(string playerOwnerId)
    {
        int len = _list.Count;
        for (int i = 0; i < len; i++)
        {
            if (_list[i].BaseCtrl.OwnerID == playerOwnerId)
            {
                return _list[i].BaseCtrl;
            }
        }
        return null;
    }

    /// <summary>
    /// Registers the controller like AddGamePlayer and also groups it by SideID; the Contains check
    /// keeps a controller from appearing twice in its side list.
    /// </summary>
    public void AddPlayer(PlayerCtrl pc)
    {
        if (!_list.Contains(pc.ppData))
        {
            _list.Add(pc.ppData);
        }

        if (!allPlayer_Dic.ContainsKey(pc.OwnerID))
        {
            allPlayer_Dic.Add(pc.OwnerID, pc.ppData);
        }
        else
        {
            allPlayer_Dic[pc.OwnerID] = pc.ppData;
        }

        if (!OneTeamPlayer_Dic.ContainsKey(pc.SideID))
        {
            OneTeamPlayer_Dic.Add(pc.SideID, new List<PlayerCtrl>());
            OneTeamPlayer_Dic[pc.SideID].Add(pc);
        }
        else
        {
            if (!OneTeamPlayer_Dic[pc.SideID].Contains(pc))
                OneTeamPlayer_Dic[pc.SideID].Add(pc);
        }

        RefreshPPDataSkillID();
    }

    /// <summary>
    /// Affects only allPlayer_Dic; a missing ID is ignored.
    /// </summary>
    public void RemovePlayer(string v_id)
    {
        if (allPlayer_Dic.ContainsKey(v_id))
            allPlayer_Dic.Remove(v_id);
    }


    public void OnReborn()
    {
        onDeath = false;
        showDeathMsg = false;
    }

    /// <summary>
    /// 获取伤害统计排序列表（使用中）
    /// </summary>
    /// <param name="damagelist"></param>
    /// <returns></returns>
    public List<string> getSortedDamegeList(Dictionary<string, int> damagelist)
    {
        List<string> sorteddamagekeys = new List<string>();
        int index;
        int cur;
        int last;
        foreach (string key in damagelist.Keys)
        {
            cur = damagelist[key];
            for (index = 0; index < sorteddamagekeys.Count; index++)
            {
                last = damagelist[sorteddamagekeys[index]];
                if (cur > last)
                {
                    break;
                }
            }
            sorteddamagekeys.Insert(index, key);
        }
        return sorteddamagekeys;
    }

    /// <summary>
    /// 获取新手教学3v3排序列表（使用中）
    /// </summary>
    /// <param name="_judge"></param>
    /// <returns></returns>
    public List<PlayerPrivateData> getSortedList(Func<PlayerPrivateData, PlayerPrivateData, bool> _judge)
    {
        List<PlayerPrivateData> sortedList = new List<PlayerPrivateData>();
        PlayerPrivateData nowData = null;
        PlayerPrivateData sortedData = null;
        int curIndex = 0;
        foreach (string key in allPlayer_Dic.Keys)
        {
            nowData = allPlayer_Dic[key];
            if (nowData != null && (nowData.BaseCtrl as PlayerCtrl) != null)
            {
                for (curIndex = 0; curIndex < sortedList.Count; curIndex++)
                {
                    sortedData = sortedList[curIndex];
                    if (sortedData != null && _judge(nowData, sortedData))
                    {
                        break;
                    }
                }
                sortedList.Insert(curIndex, nowData);
            }
        }
        return sortedList;
    }



    /// <summary>
    /// 获取玩家（使用中）
    /// </summary>
    public Transform GetPlayerTransform(string playerID)
    {
        Transform pt = null;
        // IDs of one character or fewer return null without a lookup. A null playerID is not
        // accepted here.
        if (playerID.Length <= 1)
        {
            return null;
        }
        if (allPlayer_Dic.ContainsKey(playerID) && allPlayer_Dic[playerID].BaseCtrl != null)
        {
            pt = allPlayer_Dic[playerID].BaseCtrl.transform;
        }
        return pt;
    }

    /// <summary>
    /// 通过Id获取玩家控制脚本（使用中）
    /// </summary>
    public CharacterBaseCtrl GetPlayerCtrl(string playerID)
    {
        CharacterBaseCtrl pc = null;
        // Null IDs and IDs of one character or fewer return null.
        if (playerID == null || playerID.Length <= 1)
        {
            return null;
        }
        if (allPlayer_Dic.ContainsKey(playerID) && allPlayer_Dic[playerID].BaseCtrl != null)
        {
            pc = allPlayer_Dic[playerID].BaseCtrl;
        }
        return pc;
    }

    /// <summary>
    /// 这时的队，和游戏队的定义不符合,下属的英雄可能属于不同的队        
    /// 获得队（使用中）
    /// </summary>
    public List<PlayerCtrl> GetTeamPlayerCtrl(int teamId)
    {
        List<PlayerCtrl> teamCtrl = new List<PlayerCtrl>();
        // Side -1 is not read from the grouping. Every registered character is scanned for SideID
        // -1, and one that is not a PlayerCtrl is added as null by the as-cast.
        if (teamId == -1)
        {
            foreach (var item in allPlayer_Dic)
            {
                if (item.Value.BaseCtrl.SideID == teamId)
                    teamCtrl.Add(item.Value.BaseCtrl as PlayerCtrl);
            }
            return teamCtrl;
        }

        if (OneTeamPlayer_Dic.ContainsKey(teamId))
        {
            // Returns the stored list itself, so changes made by the caller alter the grouping. An
            // unknown team logs an error and yields a new empty list.
            teamCtrl = OneTeamPlayer_Dic[teamId];
        }
        else
        {
            DebugGame.LogError("不该出现，检查初始化！");
        }
        return teamCtrl;
    }

    public void RefreshPPDataSkillID()
    {

    }
    public List<PlayerPrivateData> GetAllPlayerData()
    {
        return _list;
    }
    /// <summary>
    /// Counts non-robot entries once and caches the result. While the count stays 0 it is recounted
    /// on every read; once it is non-zero, later joins and leaves are not reflected.
    /// </summary>
    public int TrulyPlayerCount
    {
        get
        {
            if (RoomTrulyPlayerCount == 0)
            {
                foreach (string item in allPlayer_Dic.Keys)
                {
                    if (!allPlayer_Dic[item].isRobot)
                    {
                        RoomTrulyPlayerCount++;
                    }
                }
            }
            return RoomTrulyPlayerCount;
        }
    }

    /// <summary>
    /// Selects from _list by TeamID. Self returns only the caller; Teammate returns the same team
    /// minus self; SeldAndTeammate returns the whole team including self; Emeny returns everyone on
    /// another team. Any other value gives an empty list.
    /// </summary>
    public List<PlayerPrivateData> GetPlayersBySkillTarget(int teamId, string selfId, SkillTargetEnum targetType, bool ignoreRepeat = true)
    {
        List<PlayerPrivateData> result = new List<PlayerPrivateData>();
        CharacterBaseCtrl cbcSelf = GetGamePlayer(selfId);
        int playerNum = _list.Count;
        if (targetType == SkillTargetEnum.Self)
        {
            result.Add(GetGamePlayer(selfId).ppData);
        }
        else if (targetType == SkillTargetEnum.Teammate)
        {
            for (int i = 0; i < playerNum; i++)
            {
                PlayerPrivateData tempPPdData = _list[i];
                if (tempPPdData != null)
                {
                    // With ignoreRepeat false, characters already present in the caller's
                    // SkillTargetDic are skipped.
                    if (tempPPdData.TeamID == teamId && tempPPdData.PlayerID != selfId && (ignoreRepeat || !cbcSelf.SkillComponent.SkillTargetDic.ContainsKey(tempPPdData.PlayerID)))
                        result.Add(tempPPdData);
                }
            }
        }
        else if (targetType == SkillTargetEnum.SeldAndTeammate)
        {
            for (int i = 0; i < playerNum; i++)
            {
                PlayerPrivateData tempPPdData = _list[i];
                if (tempPPdData != null)
                {
                    if (tempPPdData.TeamID == teamId)
                        result.Add(tempPPdData);
                }
            }
        }
        else if (targetType == SkillTargetEnum.Emeny)
        {
            for (int i = 0; i < playerNum; i++)
            {
                PlayerPrivateData tempPPdData = _list[i];
                if (tempPPdData != null)
                {
                    if (tempPPdData.TeamID != teamId && (ignoreRepeat || !cbcSelf.SkillComponent.SkillTargetDic.ContainsKey(tempPPdData.PlayerID)))
                        result.Add(tempPPdData);
                }
            }
        }

        // Keeps only characters whose characterType is at or above Common in enum order.
        result = result.FindAll(x => (x.BaseCtrl.characterType >= CharacterType.Common));

        return result;
    }

    /// <summary>
    /// The live dictionary is searched first. Initial room data is consulted only when useInitDic
    /// is set, and null is returned when neither has the ID.
    /// </summary>
    public PlayerPrivateData GetPlayerDataByPlayerId(string playerId, bool useInitDic = false)
    {
        foreach (string item in allPlayer_Dic.Keys)
        {
            if (item == playerId)
            {
                return allPlayer_Dic[item];
            }
        }

        if (useInitDic)
        {
            foreach (string item in allInitPlayer_Dic.Keys)
            {
                if (item == playerId)
                {
                    DebugGame.Log("常用字典未查到数据，返回初始化的房间数据");
                    return allInitPlayer_Dic[item];
                }
            }
        }
        return null;
    }

    public string GetLowBloodPlayerID()
    {
        // "0" is returned when nobody qualifies. A candidate must be on the local player's side,
        // alive, not the local player, within 10 units and above 0 health. The lowest health wins,
        // and on a tie the earlier entry stays.
        string playerid = "0";
        int lowHealth = 9999999;
        int count = _list.Count;
        for (int i = 0; i < count; i++)
        {
            if (_list[i] != null)
            {
                CharacterBaseCtrl pCtrl = _list[i].BaseCtrl;
                if (pCtrl.SideID == PlayerCtrl.LocalPlayerInstance.SideID && !pCtrl.HasDead && pCtrl.OwnerID != PlayerCtrl.LocalPlayerInstance.OwnerID && Vector3.Distance(pCtrl.transform.position, PlayerCtrl.LocalPlayerInstance.transform.position) <= 10f && lowHealth > pCtrl.Health && pCtrl.Health > 0)
                {
                    lowHealth = pCtrl.Health;
                    playerid = pCtrl.OwnerID;
                }
            }
        }
        return playerid;
    }

    public Transform GetNearOtherTeamPlayerTrans(PlayerCtrl self)
    {
        Transform t = null;
        // This is compared with squared distances, so 10000 limits the search to 100 units.
        float minDistance = 10000;
        int count = _list.Count;
        for (int i = 0; i < count; i++)
        {
            if (_list[i] != null)
            {
                CharacterBaseCtrl cbc = _list[i].BaseCtrl;
                if (cbc != null && !cbc.HasDead && cbc.SideID != self.SideID)
                {
                    float tempDis = Vector3.SqrMagnitude(cbc.transform.position - self.transform.position);
                    if (tempDis < minDistance)
                    {
                        t = cbc.transform;
                        minDistance = tempDis;
                    }
                }
            }
        }
        return t;
    }

    /// <summary>
    /// The safeNames check is a substring test: an owner ID found anywhere in the string is
    /// excluded, so with the default value an ID of "am" would be skipped.
    /// </summary>
    public List<CharacterBaseCtrl> GetNearPosPlayers(Vector3 targetPos, float distance, bool includeBoss = false, string safeNames = "name|name|name")
    {
        List<CharacterBaseCtrl> players = new List<CharacterBaseCtrl>();

        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].BaseCtrl == null) continue;
            // Each character's own height is copied into the target point, so the distance is
            // measured on the horizontal plane only.
            targetPos = new Vector3(targetPos.x, _list[i].BaseCtrl.transform.position.y, targetPos.z);
            // Common characters are always tested, Boss characters only when includeBoss is set,
            // and any other type is ignored.
            if (_list[i].BaseCtrl.characterType == CharacterType.Common)
            {
                if (Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position) < distance && !safeNames.Contains(_list[i].BaseCtrl.OwnerID))
                {
                    DebugGame.Log("确认添加 + " + Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position));
                    players.Add(_list[i].BaseCtrl);
                }
            }
            else if (_list[i].BaseCtrl.characterType == CharacterType.Boss)
            {
                if (includeBoss && Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position) < distance && !safeNames.Contains(_list[i].BaseCtrl.OwnerID))
                {
                    DebugGame.Log("确认添加 + " + Vector3.Distance(targetPos, _list[i].BaseCtrl.transform.position));
                    players.Add(_list[i].BaseCtrl);
                }
            }
        }
        return players;
    }

    public int GetRobotCount()
    {
        int robot = 0;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].isRobot)
            {
                robot++;
            }
        }
        return robot;
    }

    /// <summary>
    /// 检测是否为队友
    /// </summary>
    public bool IsTeamMate(string id1, string id2)
    {
        if (allInitPlayer_Dic.ContainsKey(id1) && allInitPlayer_Dic.ContainsKey(id2))
        {
            return allInitPlayer_Dic[id1].TeamID == allInitPlayer_Dic[id2].TeamID;
        }
        Debug.LogError("判断是否为队友时，初始化数据里没有目标玩家！！");
        return false;
    }

    #region  生成玩家/怪物
    /// <summary>
    /// 创建控制器
    /// </summary>
    /// <param name="name"></param>
    public PlayerCtrl CreateCtrl(string name)
    {
        GameObject player = new GameObject(name);
        player.layer = 12;
        PlayerCtrl pCtrl = player.AddComponent<PlayerCtrl>();
        return pCtrl;
    }

    /// <summary>
    /// 创建A星控制器
    /// </summary>
    public PlayerCtrl CreateAstarCtrl(string name)
    {
        GameObject player = new GameObject(name);
        player.layer = 12;
        AstarCtrl pCtrl = player.AddComponent<AstarCtrl>();
        return pCtrl;
    }

    /// <summary>
    /// 创建Ghost
    /// </summary>
    public PlayerCtrl CreateGhost(int sideId, MonsterData data, Vector3 spawnPoint, Vector3 eulerAngles)
    {
        PlayerCtrl pCtrl = this.CreateCtrl(data.Name);

        try
        {
            // A ghost gets a fixed maximum health of 999. Its layer is set to 0 only after Init
            // has run.
            PlayerPrivateData pData = new PlayerPrivateData
            {
                PlayerID = GameModeManager.Instance.GameMode.GetPlayerIndex().ToString(),
                isRobot = true,
                TeamID = sideId,
                MoveSpeed = data.MoveSpeed,
                playerMaxHealth = 999,
                PlayerScore = 0,
                AutoSkillAI = true,
                BaseRadius = 1,
                DeadFx = data.DeadFx,
                ModelRadius = 1,
                Attack = data.Attack
            };
            pCtrl.characterType = CharacterType.Ghost;
            pCtrl.Init(pData, data);
            pCtrl.transform.position = spawnPoint;
            pCtrl.transform.localScale = Vector3.one;
            pCtrl.transform.eulerAngles = eulerAngles;
            pCtrl.gameObject.layer = 0;
            pCtrl.InitAI(data.AIIds, ValueParseTool.ToStrs(data.Skills, '|'));

        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            if (pCtrl)
            {
                if (pCtrl.modelEntity)
                {
                    UnityEngine.Object.Destroy(pCtrl.modelEntity.gameObject);
                }
                UnityEngine.Object.Destroy(pCtrl);
            }
        }
        return pCtrl;
    }

    /// <summary>
    /// 是否A星控制器（有走A*寻路的AI）
    /// </summary>
    private bool HasAstarLogic(MonsterData data)
    {
        if (string.IsNullOrEmpty(data.AIIds)) return false;
        int[] AIIds = ValueParseTool.ToInts(data.AIIds, '|');
        int len = AIIds.Length;
        bool hasAstar = false;
        for (int i = 0; i < len; i++)
        {
            AIActionData aiActionData = BaseRefDataSingleton<RefAIActionList, AIActionData>.Instance.Get(AIIds[i]);
            if (aiActionData != null)
            {
                if (aiActionData.ActionType == 18 || aiActionData.ActionType == 19)
                {
                    hasAstar = true;
                    break;
                }
            }
        }
        return hasAstar;
    }

    /// <summary> 
    /// 创建怪物 hp：不为零，则取指定值
    /// </summary>
    public PlayerCtrl CreateMonster(MonsterData data, Vector3 spawnPoint, Vector3 eulerAngles, int hp = 0, bool calculateHp = true)
    {
        PlayerCtrl pCtrl = null;
        if (HasAstarLogic(data))
        {
            pCtrl = this.CreateAstarCtrl(data.Name);
        }
        else
        {
            pCtrl = this.CreateCtrl(data.Name);
        }

        try
        {
            PlayerPrivateData pData = new PlayerPrivateData
            {
                PlayerID = GameModeManager.Instance.GameMode.GetPlayerIndex().ToString(),
                isRobot = true,
                TeamID = 2,
                DeadFx = data.DeadFx,
                MoveSpeed = data.MoveSpeed,
            };
            // Maximum health is (hp, or TopHp when hp is 0) × (LevelDifficultyIncrease + (Level −
            // 1) × LevelDifficulty) × LevelDifficultyPercent, rounded. For example, 1000 × (1 + 2
            // × 0.1) × 1 gives 1200. With calculateHp false, hp is used unchanged.
            if (calculateHp)
                pData.playerMaxHealth = Mathf.RoundToInt((hp == 0 ? data.TopHp : hp) * (GameModeManager.Instance.CurMission.LevelDt.LevelDifficultyIncrease
                    + (GameModeManager.Instance.CurMission.LevelDt.Level - 1) * MgrNewMain.instance.Params.LevelDifficulty) * MgrNewMain.instance.Params.LevelDifficultyPercent);
            else
                pData.playerMaxHealth = hp;
            pData.PlayerScore = 0;
            pData.MonsterId = data.ID;
            // Attack is scaled by the level's damage multiplier and rounded.
            pData.Attack = Mathf.RoundToInt(data.Attack * GameModeManager.Instance.CurMission.LevelDt.LevelDifficultyIncreaseDmg);
            float[] scale;
            float curScale = 1f;
            scale = ValueParseTool.ToFloats(data.Scale, '|');
            // For monster ID 1, the scale is chosen from where hp lies between data.Hp and
            // data.TopHp, and Scale must then hold at least three entries. With Hp 100, TopHp 400
            // and hp 250, the fraction is 0.5, which selects scale[1]. A fraction above 1 leaves
            // curScale at 1.
            if (data.ID == 1)//雷神的血量影响size
            {
                float nowHealth = (hp - data.Hp) * 1f / (data.TopHp - data.Hp);
                if (nowHealth <= .33f)
                {
                    curScale = scale[0];
                }
                else if (nowHealth > .33f && nowHealth <= .66f)
                {
                    curScale = scale[1];
                }
                else if (nowHealth > .66f && nowHealth <= 1f)
                {
                    curScale = scale[2];
                }
                // Every monster's chosen scale ends up multiplied by 0.85.
                curScale *= 0.85f;
            }
            else
            {
                // Other monsters use a randomly chosen entry of the Scale list.
                curScale = 0.85f * scale[RandomTool.Range(0, scale.Length)];
            }
            pData.BaseRadius = data.Radius;
            // ModelRadius follows the visual scale, while BaseRadius keeps the unscaled data
            // radius.
            pData.ModelRadius = curScale * data.Radius;
            pData.AutoSkillAI = data.AutoSkillAI == 1;
            if (data.BuffOffset != null)
            {
                pData.BuffOffset = ValueParseTool.ToVector(data.BuffOffset, '|');
            }

            pCtrl.characterType = (CharacterType)data.Type;
            pCtrl.Init(pData, data);
            pCtrl.transform.position = spawnPoint;
            pCtrl.transform.localScale = Vector3.one * curScale;
            pCtrl.transform.eulerAngles = eulerAngles;
            // Monsters of type -1 keep their skill list exactly as configured.
            if (data.Type == -1)
            {
                pCtrl.InitAI(data.AIIds, data.Skills.Split('|'));
            }
            else
            {
                //技能还要加一条 阴影
                pCtrl.InitAI(data.AIIds, (data.Skills + "|100003").Split('|'));
            }

        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            if (pCtrl)
            {
                if (pCtrl.modelEntity)
                {
                    UnityEngine.Object.Destroy(pCtrl.modelEntity.gameObject);
                }
                UnityEngine.Object.Destroy(pCtrl);
            }
        }
        return pCtrl;
    }
    #endregion


    /// <summary>
    /// Gives the same result as the Emeny branch of GetPlayersBySkillTarget, without the repeat
    /// filter.
    /// </summary>
    public List<PlayerPrivateData> GetEnemiesByTeamID(int teamId)
    {
        List<PlayerPrivateData> result = new List<PlayerPrivateData>();
        int playerNum = _list.Count;
        for (int i = 0; i < playerNum; i++)
        {
            PlayerPrivateData tempPPdData = _list[i];
            if (tempPPdData != null)
            {
                if (tempPPdData.TeamID != teamId)
                    result.Add(tempPPdData);
            }
        }

        result = result.FindAll(x => (x.BaseCtrl.characterType >= CharacterType.Common));

        return result;
    }
}
