/// <summary>
/// Collects const string keys naming saved values for the player, system settings, seasons, ads,
/// VIP, gifts, cards and game progress, plus a few const int settings such as unlock levels, counts
/// and time spans in seconds. Only the string value identifies a stored entry. Editing a string
/// makes lookups through that constant miss anything stored under the old string, while renaming a
/// field alone changes nothing that was stored.
/// </summary>
public class GameDataParamName
{
    public const string gameDataPlayerId = "GameData_PlayerId";
    public const string gameDataPlayerName = "GameData_PlayerName";
    public const string gameDataPlayerCT = "GameData_PlayerCT";//分享货币GD
    public const string gameDataPlayerGD = "GameData_PlayerGD";//钻石 
    public const string gameDataPlayerRank = "GameData_PlayerRank";
    /// <summary>
    /// Distinct from gameDataPlayerKillsNum below; the two strings differ by one letter and name
    /// separate entries.
    /// </summary>
    public const string gameDataPlayerKillNum = "GameData_PlayerKillNum";
    public const string gameDataPlayerTasks = "GameData_PlayerTasks";
    /// <summary>
    /// The prefix here is Gamedata_ with a lowercase d, so this string does not share the GameData_
    /// prefix of its neighbours.
    /// </summary>
    public const string gamedataPlayerDailyTasks = "Gamedata_PlayerDailyTasks";
    public const string gameDataPlayerGuideLevel = "GameData_PlayerGuideLevel";
    public const string gameDataPlayerGuideOpen = "GameData_PlayerGuideOpen";
    public const string gameDataPlayerRankLevel = "GameData_PlayerRankLevel";
    public const string gameDataRoomType = "GameData_RoomType";

    public const string gameDataSystemLanguage = "GameData_SystemLanguage";

    /// <summary>
    /// The string values of the sound-effect and BGM keys end in SystemMusic and SystemMusicBg, not
    /// in the field names, so match them through the constant, not through a string built from the
    /// field name.
    /// </summary>
    public const string gameDataSystemSoundFx = "GameData_SystemMusic";
    public const string gameDataSystemBGM = "GameData_SystemMusicBg";

    /// <summary>
    /// The string starts with a space, which is part of the key; trimming it would produce a
    /// different key.
    /// </summary>
    public const string gameDataSystemRegisterDate = " GameData_SystemRegisterDate";

    public const string gameDataSystemLoginDate = "GameData_SystemLoginDate";
    public const string gameDataSystemLoginNum = "GameData_SystemLoginNum";

    public const string gameDataPlayerLoginNum = "GameData_PlayerLoginNum";
    public const string gameDataPlayerBattleNum = "GameData_PlayerBattleNum";
    public const string gameDataPlayerKillsNum = "GameData_PlayerKillsNum";
    public const string gameDataPlayerOnesNum = "GameData_PlayerOnesNum";
    public const string gameDataPlayerAddsNum = "GameData_PlayerAddsNum";
    public const string gameDataPlayerDaliySynthesisNum = "GameData_PlayerDaliySynthesisNum";
    public const string gameDataPlayerDaliyAdsNum = "GameData_PlayerDaliyAdsNum";

    public const string gameDataMaxRankLevel = "GameData_MaxRankLevel";

    /// <summary>
    /// The _5 suffix is part of the stored key string itself.
    /// </summary>
    public const string gameDataRetryInitData = "GameData_RetryInitData_5";

    public const int gameDataPlayerRankReward = 100;
    public const int gameDataUnlockBattleByLevel = 8;
    public const int gameDataUnlockTimeShopByLevel = 10;
    public const int gameDataChallengeBattleByLevel = 13;

    public const int gameDataPlayerTaskTimes = 45;

    /// <summary>
    /// Both offline values are in seconds: 60 * 5 = 300, and 60 * 60 * 24 = 86400 is the 24-hour
    /// cap.
    /// </summary>
    public const int gameDataPlayerOfflineTimes = 60*5; //离线收益是300秒
    public const int gameDataPlayerOfflineMaxTimes = 60 * 60 * 24; //离线最大收益（24H）

    public const string gameDataPlayerSeasonAiLevel = "GameData_PlayerSeasonAiLevel";
    public const string gameDataPlayerSeasonTime = "GameData_PlayerSeasonTime";
    public const string gameDataPlayerSeasonCanBattle = "GameData_PlayerSeasonCanBattle";
    public const string gameDataPlayerSeasonGetReward5 = "GameData_PlayerSeasonGetReward5";
    public const string gameDataPlayerSeasonGetReward4 = "GameData_PlayerSeasonGetReward4";
    public const string gameDataPlayerSeasonGetReward3 = "GameData_PlayerSeasonGetReward3";

    public const int maxAdsRewardCount = 5;       //最大观看次数
    public const int maxOfflineGoldParam = 10;    //离线存档最大可变卖（10个）
    public const int maxSwitchGoldParam = 1000;    //1000金币
    public const int maxSwitchDiamonAddParam = 100;

    //广告日期&次数
    public const string gameDataSystemAdsRewardDate = "GameData_SystemAdsRewardDate";
    public const string gameDataSystemAdsRewardCount = "GameData_SystemAdsRewardCount";

    /// <summary>
    /// Language names are plain strings without the GameData_ prefix; Chinese and Chinese2 are
    /// separate values.
    /// </summary>
    public const string gameDataLanguage_Chinese = "Chinese";
    public const string gameDataLanguage_Chinese2 = "Chinese2";
    public const string gameDataLanguage_English = "English";

    /// <summary>
    /// Unlike most keys, RemoveAds, VIP and the VIP date keys carry no GameData_ prefix.
    /// </summary>
    public const string gameDataRemoveAds = "RemoveAds";

    public const string gameDataVIP = "VIP";         //VIP
    public const string gameDataVipStartDate = "VipStartDate";           // VIP开始时间
    public const string gameDataVipEndDate = "VipEndDate";           // VIP结束时间

    public const string gameDataGiftBuyTime_1 = "GameData_GiftBuyTime_1";
    public const string gameDataGiftBuyTime_2 = "GameData_GiftBuyTime_2";
    public const string gameDataGiftBuyTime_3 = "GameData_GiftBuyTime_3";
    public const string gameDataGiftHadBuy_999 = "GameData_GiftHadBuy_999";       // 满级礼包是否购买
    /// <summary>
    /// These three keys start with lowercase gameData, and the hand-guide key has no underscore
    /// after that prefix.
    /// </summary>
    public const string gameDataBattleWinningStreak = "gameData_BattleWinningStreak";       //一局比赛中玩家最高连杀记录
    public const string gameDataBattleLevel = "gameData_BattleLevel";       //玩家的战斗等级
    public const string gameDataHandGuideLevel = "gameDataHandGuideLevel";       //玩家的手势指引等级

    public const string gameDataIsTempData = "gameDataIsTempData";       //玩家有某个临时存档，就不能开始游戏

    /// <summary>
    /// These keys and most of those below use the GameData prefix with no underscore, unlike the
    /// GameData_ keys above.
    /// </summary>
    public const string gameDataLevelUpCardNum = "GameDataLevelUpCardNum";    //合成的卡牌数量
    public const string gameDataReviveCardNum = "GameDataReviveCardNum";      //恢复农民的卡牌数量

    public const string gameDataPlayerMaxModelId = "GameDataPlayerMaxModelId"; //历史最大合成的ID
    public const string gameDataPlayerCurrModelId = "GameDataPlayerCurrModelId"; //合计的最新等级
    public const string gameDataPlayerGainLevel = "GameDataPlayerGainLevel"; //盈利加成等级
    public const string gameDataPlayerDiscountLevel = "GameDataPlayerDiscountLevel"; //优惠加成等级
    public const string gameDataPlayerModelRecords = "GameDataPlayerModelRecords"; //最新已合成的ID记录
    public const string gameDataPlayerEquips = "GameDataPlayerEquips";
    public const string gameDataPlayerEquipData = "GameDataPlayerEquipData";
    public const string gameDataPlayerModelData = "GameDataPlayerModelData";
    public const string gameDataPlayerLevelUpData = "GameDataPlayerLevelUpData";
    public const string gameDataPlayerGDData = "GameDataPlayerGDData";


    public const string gameDataPlayerLastIncomeTimeStamp = "GameDataPlayerLastIncomeTimeStamp";


    public const string gameDataPlayerRecordsCount = "GameData_PlayerRecordsCount";
    public const string gameDataPlayerRecordsMax = "GameData_PlayerRecordsMax";  //最大对局纪录
    public const string gameDataPlayerAliveTimeMax = "GameData_PlayerAliveTimeMax";  //最高存活时间


    public const string gameDataPlayerAdsRewardCount = "GameDataPlayerAdsRewardCount";//广告观看次数
    public const string gameDataPlayerAdsRewardTime = "GameDataPlayerAdsRewardTime";//广告观看时间


    /// <summary>
    /// The last five keys are bare words with no GameData prefix at all.
    /// </summary>
    public const string blateLevel = "BlateLevel";              // 天赋等级
    public const string Chapter = "Chapter";                    // 副本进度
    public const string HasLearnSkill = "HasLearnSkill";
    public const string GameProgressData = "GameProgressData"; // 游戏进程
    public const string HasLottery = "HasLottery";        //是否买过扭蛋礼包
}
