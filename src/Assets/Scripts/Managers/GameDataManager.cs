/*
 * A static facade over Unity's PlayerPrefs that exposes saved game data as named, typed
 * properties. Each getter returns a fixed default while its key is absent, and each setter writes
 * straight through the Set/Get helpers further down. Longs are kept as decimal strings. Bools are
 * kept either as 0/1 ints or as "True"/"False" strings. Arrays are spread over one key per element
 * plus a count key. The two currency setters also report the new total through EventReportManager,
 * and the time-task object is cached in memory and written back only when SavePlayerTimeTasks is
 * called.
 */
using System;
using UnityEngine;

/// <summary>
/// All members are static and there is no instance state; apart from GameTime and the time-task
/// cache, every value lives in PlayerPrefs, and nothing here calls PlayerPrefs.Save.
/// </summary>
public class GameDataManager
{
    /// <summary>
    /// GameTime is a plain static field with no PlayerPrefs key, so it is held only in memory and
    /// starts at 0 each time the process starts.
    /// </summary>
    public static float GameTime;


        //元素
        public static int Chapter
        {
            // Reads 1 until a chapter has been saved; the key string here and in the setter must
            // stay identical, or saved progress stops being found.
            get { return GetInt("Chapter", 1); }
            set { SetInt("Chapter", value); }
        }

        //元素进度
        public static int BlateLevel
        {
            // Defaults to 1 while unset, the same as Chapter.
            get { return GetInt("BlateLevel", 1); }
            set { SetInt("BlateLevel", value); }
        }
        
        public static int IsTempData
        {
            // This int flag reads 1 until something writes it, so a fresh install reports the flag
            // as set.
            get { return GetInt("gameDataIsTempData", 1); }
            set { SetInt("gameDataIsTempData", value); }
        }
    
        public static int HandGuideLevel
        {
            // This level starts at 0, while GuideLevel below starts at 10; the two are kept under
            // separate keys.
            get { return GetInt("gameDataHandGuideLevel", 0); }
            set { SetInt("gameDataHandGuideLevel", value); }
        }
        
        
        // 基本数据
        public static int GuideLevel
        {
            // This defaults to 10 rather than 0, so an install with no stored value reports level
            // 10.
            get { return GetInt("GameData_PlayerGuideLevel", 10); }
            set { SetInt("GameData_PlayerGuideLevel", value); }
        }
        
        // 已经学会的技能
        public static string HasLearnSkill
        {
            // The whole skill list is held as one string; its format is decided by the callers,
            // and an unset key reads as empty.
            get { return GetString("HasLearnSkill", ""); }
            set { SetString("HasLearnSkill", value); }
        }
        
        // 游戏进度
        public static string GameProgressData
        {
            // The progress blob is also a caller-defined string, empty until first written.
            get { return GetString("GameProgressData", ""); }
            set { SetString("GameProgressData", value); }
        }
        
        public static int HasLottery
        {
            // Defaults to 1 while unset.
            get { return GetInt("HasLottery", 1); }
            set { SetInt("HasLottery", value); }
        }

        public static bool IsOpenGuide
        {
            // This property has no setter, so the flag can only be written with SetInt under this
            // same key; any stored value above 0 reads as true.
            get { return GetInt("GameData_PlayerGuideOpen", 0) > 0; }
        }

        public static int IsRemoveAds
        {
            // This is an int flag rather than a bool, and reads 0 until set.
            get { return GetInt("RemoveAds", 0); }
            set { SetInt("RemoveAds", value); }
        }
        
        public static int GameDataIsVIP
        {
            // Stored under the short key "VIP"; reads 0 when absent.
            get { return GetInt("VIP", 0); }
            set { SetInt("VIP", value); }
        }
        
        public static string GameDataVipStartDate
        {
            // The VIP start and end dates are opaque strings; parsing and comparing them is left
            // to the caller.
            get { return GetString("VipStartDate", ""); }
            set { SetString("VipStartDate", value); }
        }
        
        public static string GameDataVipEndDate
        {
            get { return GetString("VipEndDate", ""); }
            set { SetString("VipEndDate", value); }
        }

        public static int RankLevel
        {
            // An unranked player reads 1000, not 0.
            get { return GetInt("GameData_PlayerRankLevel", 1000); }
            set { SetInt("GameData_PlayerRankLevel", value); }
        }

        public static string PlayerID
        {
            // Reads empty until an ID has been assigned.
            get { return GetString("GameData_PlayerId", ""); }
            set { SetString("GameData_PlayerId", value); }
        }

        public static string PlayerNickname
        {
            // Until a name is saved, the getter returns a fixed placeholder string and does not
            // store it.
            get { return GetString("GameData_PlayerName", "未设置昵称"); }
            set { SetString("GameData_PlayerName", value); }
        }

        public static int PlayerCurrencyCT
        {
            get { return GetInt("GameData_PlayerCT", 0); }
            set
            {
                // The save happens before the report, so the stored total is already updated if
                // Report throws.
                SetInt("GameData_PlayerCT", value);
                // Every assignment reports the new diamond total as a string, with no throttling;
                // setting the same value twice reports twice.
                EventReportManager.Ins.Report(ReportType.Currency_Diamond, value.ToString());
            }
        }
        public static long PlayerCurrencyGD
        {
            // Gold is a long, so it goes through GetLong and SetLong as a decimal string, which
            // keeps values above int.MaxValue intact.
            get { return GetLong("GameData_PlayerGD", 0); }
            // The save runs on every assignment, while the report below is gated.
            set { SetLong("GameData_PlayerGD", value);
                // The gold report goes through CommonFunction.DoSomethingWithCDTime with its own
                // key and 300, so whether and when it runs is decided by that helper; the lambda
                // captures the value from this assignment.
                CommonFunction.DoSomethingWithCDTime("PlayerCurrencyGD_RecordTime", 300,
                    () => { EventReportManager.Ins.Report(ReportType.Currency_Gold, value.ToString()); });
            }
        }
        public static int PlayerRank
        {
            get { return GetInt("GameData_PlayerRank", 0); }
            set { SetInt("GameData_PlayerRank", value); }
        }

        /// <summary>
        /// This key ("PlayerKillNum") is separate from "PlayerKillsNum" used by PlayerKillsNum
        /// below, so the two counters never share a stored value.
        /// </summary>
        public static int PlayerKillNum
        {
            get { return GetInt("GameData_PlayerKillNum", 0); }
            set { SetInt("GameData_PlayerKillNum", value); }
        }

        public static string PlayerTasks
        {
            get { return GetString("GameData_PlayerTasks", ""); }
            set { SetString("GameData_PlayerTasks", value); }
        }
        
        public static string PlayerDaliyTasks
        {
            // The key is spelled with "Gamedata_" and "Daily" while the property says "Daliy"; the
            // key string is what matters for reading existing saves.
            get { return GetString("Gamedata_PlayerDailyTasks", ""); }
            set { SetString("Gamedata_PlayerDailyTasks", value); }
        }
        
        // 基本数据

        public static string SystemLanguage
        {
            // The getter always returns "Chinese" whatever was saved; the setter still writes the
            // key, but nothing in this class reads it back.
            get { return "Chinese"; }
            set { SetString("GameData_SystemLanguage", value); }
        }
        
        public static string SystemSoundFx
        {
            // Sound and music settings are stored as strings, and default to "1" while unset.
            get { return GetString("GameData_SystemMusic", "1"); }
            set { SetString("GameData_SystemMusic", value); }
        }

        public static string SystemBGM
        {
            get { return GetString("GameData_SystemMusicBg", "1"); }
            set { SetString("GameData_SystemMusicBg", value); }
        }
        
        public static RoomType RoomType
        {
            // The enum is saved as its underlying int, so renumbering RoomType members would
            // change which mode old saves map to; the default is NumeralSolo.
            get { return (RoomType)GameDataManager.GetInt("GameData_RoomType", (int)RoomType.NumeralSolo); }
            set { SetInt("GameData_RoomType", (int)value); }
        }

        /// <summary>
        /// Truncates Unity's seconds-since-startup to int (for example 12.8 becomes 12); it is not
        /// persisted and restarts near 0 on each launch.
        /// </summary>
        public static int LocalServerTime { get { return (int)Time.realtimeSinceStartup; } }

        public static long SystemRegisterDate
        {
            // This key begins with a space, and both the getter and the setter use that exact
            // string; a key without the space would be a different entry.
            get { return GameDataManager.GetLong(" GameData_SystemRegisterDate", 0); }
            set { SetLong(" GameData_SystemRegisterDate", value); }
        }
        
        
        public static int GameDataGiftHadBuy999
        {
            // This is an int flag for one gift, reading 0 until set.
            get { return GameDataManager.GetInt("GameData_GiftHadBuy_999", 0); }
            set { SetInt("GameData_GiftHadBuy_999", value); }
        }

        public static long SystemGiftBuyTime1
        {
            // These three purchase timestamps are independent longs, each reading 0 while unset.
            get { return GameDataManager.GetLong("GameData_GiftBuyTime_1", 0); }
            set { SetLong("GameData_GiftBuyTime_1", value); }
        }

        public static long SystemGiftBuyTime2
        {
            get { return GameDataManager.GetLong("GameData_GiftBuyTime_2", 0); }
            set { SetLong("GameData_GiftBuyTime_2", value); }
        }

        public static long SystemGiftBuyTime3
        {
            get { return GameDataManager.GetLong("GameData_GiftBuyTime_3", 0); }
            set { SetLong("GameData_GiftBuyTime_3", value); }
        }

        public static int SystemLoginDate
        {
            // Unlike the other timestamps here, the login date is kept as an int.
            get { return GameDataManager.GetInt("GameData_SystemLoginDate", 0); }
            set { SetInt("GameData_SystemLoginDate", value); }
        }

        public static long SystemAdsRewardDate
        {
            // Stored as a long string; reads 0 when no reward has been recorded.
            get { return GameDataManager.GetLong("GameData_SystemAdsRewardDate", 0); }
            set { SetLong("GameData_SystemAdsRewardDate", value); }
        }
        
        public static int SystemLoginNum
        {
            // The counters from here down are plain ints under their own keys, each 0 when absent.
            get { return GameDataManager.GetInt("GameData_SystemLoginNum", 0); }
            set { SetInt("GameData_SystemLoginNum", value); }
        }
        
        public static int PlayerLoginNum
        {
            get { return GameDataManager.GetInt("GameData_PlayerLoginNum", 0); }
            set { SetInt("GameData_PlayerLoginNum", value); }
        }
        
        public static int PlayerBattleNum
        {
            get { return GameDataManager.GetInt("GameData_PlayerBattleNum", 0); }
            set { SetInt("GameData_PlayerBattleNum", value); }
        }
        
        public static int PlayerKillsNum
        {
            get { return GameDataManager.GetInt("GameData_PlayerKillsNum", 0); }
            set { SetInt("GameData_PlayerKillsNum", value); }
        }
        
        public static int PlayerOnesNum
        {
            get { return GameDataManager.GetInt("GameData_PlayerOnesNum", 0); }
            set { SetInt("GameData_PlayerOnesNum", value); }
        }
        
        public static int PlayerAdssNum
        {
            // The property name has "Adss" but the stored key is "GameData_PlayerAddsNum"; reads
            // and writes use the key string.
            get { return GameDataManager.GetInt("GameData_PlayerAddsNum", 0); }
            set { SetInt("GameData_PlayerAddsNum", value); }
        }
        
        public static int PlayerDaliySynthesisNum
        {
            get { return GameDataManager.GetInt("GameData_PlayerDaliySynthesisNum", 0); }
            set { SetInt("GameData_PlayerDaliySynthesisNum", value); }
        }
        
        public static int PlayerDaliyAdsNum
        {
            get { return GameDataManager.GetInt("GameData_PlayerDaliyAdsNum", 0); }
            set { SetInt("GameData_PlayerDaliyAdsNum", value); }
        }
       


        public static int MaxRankLevel
        {
            // Starts at 1, while RankLevel starts at 1000.
            get { return GameDataManager.GetInt("GameData_MaxRankLevel", 1); }
            set { SetInt("GameData_MaxRankLevel", value); }
        }

        public static int RetryInitData
        {
            // The key carries a "_5" suffix, which makes it a different entry from any other
            // RetryInitData key; it defaults to 1.
            get { return GameDataManager.GetInt("GameData_RetryInitData_5", 1); }
            set { SetInt("GameData_RetryInitData_5", value); }
        }

        public static int PlayerSeasonAiLevel
        {
            get { return GameDataManager.GetInt("GameData_PlayerSeasonAiLevel", 0); }
            set { SetInt("GameData_PlayerSeasonAiLevel", value); }
        }
        
        public static int PlayerSeasonCanBattle
        {
            get { return GameDataManager.GetInt("GameData_PlayerSeasonCanBattle", 0); }
            set { SetInt("GameData_PlayerSeasonCanBattle", value); }
        }
        
        public static int PlayerSeasonGetReward5
        {
            // Each season reward flag (5, 4, 3) is a separate int key, and each reads 0 while
            // unset.
            get { return GameDataManager.GetInt("GameData_PlayerSeasonGetReward5", 0); }
            set { SetInt("GameData_PlayerSeasonGetReward5", value); }
        }

        public static int PlayerSeasonGetReward4
        {
            get { return GameDataManager.GetInt("GameData_PlayerSeasonGetReward4", 0); }
            set { SetInt("GameData_PlayerSeasonGetReward4", value); }
        }

        public static int PlayerSeasonGetReward3
        {
            get { return GameDataManager.GetInt("GameData_PlayerSeasonGetReward3", 0); }
            set { SetInt("GameData_PlayerSeasonGetReward3", value); }
        }

        public static long PlayerSeasonTime
        {
            // Season time is a long string, 0 until written.
            get { return GameDataManager.GetLong("GameData_PlayerSeasonTime", 0); }
            set { SetLong("GameData_PlayerSeasonTime", value); }
        }




        public static int BattleWinningStreak
        {
            // These two battle keys use a lowercase "gameData_" prefix, which is part of the exact
            // key.
            get { return GameDataManager.GetInt("gameData_BattleWinningStreak", 0); }
            set { SetInt("gameData_BattleWinningStreak", value); }
        }

        public static int BattleLevel
        {
            get { return GameDataManager.GetInt("gameData_BattleLevel", 0); }
            set { SetInt("gameData_BattleLevel", value); }
        }

        public static int GameDataLevelUpCardNum
        {
            // The item card counts start at 0.
            get { return GameDataManager.GetInt("GameDataLevelUpCardNum", 0); }
            set { SetInt("GameDataLevelUpCardNum", value); }
        }

        public static int GameDataReviveCardNum
        {
            get { return GameDataManager.GetInt("GameDataReviveCardNum", 0); }
            set { SetInt("GameDataReviveCardNum", value); }
        }
        
        public static int PlayerMaxModelId
        {
            // Both model IDs default to 1, so a new player reads model 1 as both the current model
            // and the highest one.
            get { return GameDataManager.GetInt("GameDataPlayerMaxModelId", 1); }
            set { SetInt("GameDataPlayerMaxModelId", value); }
        }

        public static int PlayerCurrModelId
        {
            get { return GameDataManager.GetInt("GameDataPlayerCurrModelId", 1); }
            set { SetInt("GameDataPlayerCurrModelId", value); }
        }
        
        
        public static int PlayerGainLevel
        {
            // Gain and discount levels start at 0.
            get { return GameDataManager.GetInt("GameDataPlayerGainLevel", 0); }
            set { SetInt("GameDataPlayerGainLevel", value); }
        }

        public static int PlayerDiscountLevel
        {
            get { return GameDataManager.GetInt("GameDataPlayerDiscountLevel", 0); }
            set { SetInt("GameDataPlayerDiscountLevel", value); }
        }
        
        public static int PlayerRecordsCount
        {
            get { return GameDataManager.GetInt("GameData_PlayerRecordsCount", 0); }
            set { SetInt("GameData_PlayerRecordsCount", value); }
        }
        
        public static string PlayerRecordsMax
        {
            // This is a caller-formatted string, empty while unset.
            get { return GameDataManager.GetString("GameData_PlayerRecordsMax", ""); }
            set { SetString("GameData_PlayerRecordsMax", value); }
        }
        
        public static string PlayerAliveTimeMax
        {
            // It defaults to the string "0" rather than empty, so parsing it as a number works
            // before the first save.
            get { return GameDataManager.GetString("GameData_PlayerAliveTimeMax", "0"); }
            set { SetString("GameData_PlayerAliveTimeMax", value); }
        }
        
        public static int PlayerAdsRewardCount
        {
            // The ad reward count and its timestamp are kept under separate keys, and both read 0
            // when absent.
            get { return GameDataManager.GetInt("GameDataPlayerAdsRewardCount", 0); }
            set { SetInt("GameDataPlayerAdsRewardCount", value); }
        }

        public static long PlayerAdsRewardTime
        {
            get { return GameDataManager.GetLong("GameDataPlayerAdsRewardTime", 0); }
            set { SetLong("GameDataPlayerAdsRewardTime", value); }
        }
        
        public static string PlayerEquips
        {
            // The equipment and model fields are opaque strings whose format is owned by their
            // callers; each is empty until written.
            get { return GameDataManager.GetString("GameDataPlayerEquips", ""); }
            set { SetString("GameDataPlayerEquips", value); }
        }
        
        public static string PlayerEquipData
        {
            get { return GameDataManager.GetString("GameDataPlayerEquipData", ""); }
            set { SetString("GameDataPlayerEquipData", value); }
        }

        public static string PlayerModelRecords
        {
            get { return GameDataManager.GetString("GameDataPlayerModelRecords", ""); }
            set { SetString("GameDataPlayerModelRecords", value); }
        }

        public static string PlayerModelData
        {
            get { return GameDataManager.GetString("GameDataPlayerModelData", ""); }
            set { SetString("GameDataPlayerModelData", value); }
        }
        
        public static string PlayerLevelUpData
        {
            // PlayerLevel at the bottom parses this string as JSON and reads its "Level" field.
            get { return GameDataManager.GetString("GameDataPlayerLevelUpData", ""); }
            set { SetString("GameDataPlayerLevelUpData", value); }
        }

        public static string PlayerGDData
        {
            get { return GameDataManager.GetString("GameDataPlayerGDData", ""); }
            set { SetString("GameDataPlayerGDData", value); }
        }
        
        public static long PlayerLastIncomeTimeStamp
        {
            // While unset, the default is the current time converted by
            // CommonFunction.GetLongTime, worked out again on each read; two reads before the
            // first save can therefore differ, and the default is never stored.
            get { return GameDataManager.GetLong("GameDataPlayerLastIncomeTimeStamp", CommonFunction.GetLongTime(DateTime.Now)); }
            set { SetLong("GameDataPlayerLastIncomeTimeStamp", value); }
        }
        
        public static void SetPayItemPriceString(string key, string value)
        {
            // The price goes under the key plus the suffix "_Price_ID"; for example, key "pack1"
            // is stored as "pack1_Price_ID".
            PlayerPrefs.SetString(key + "_Price_ID", value);
        }

        public static string GetPayItemPriceString(string key, string defaultValue)
        {
            // Reads the same suffixed key, so callers pass the bare key to both methods.
            return PlayerPrefs.GetString(key + "_Price_ID", defaultValue);
        }
        
        public static void SetBool(string key, bool value)
        {
            // Stored as the text "True" or "False" under key + "Bool". This differs from the
            // int-backed bools further down, so the two styles cannot read each other's data.
            PlayerPrefs.SetString(key + "Bool", value.ToString());
        }

        public static bool GetBool(string key)
        {
            try
            {
                // A missing key comes back as an empty string, which makes bool.Parse throw; that
                // case lands in the catch block.
                return bool.Parse(PlayerPrefs.GetString(key + "Bool"));
            }
            catch (Exception e)
            {
                // Every read of a bool that was never set logs an error here before returning
                // false.
                DebugGame.LogError(e.ToString());
                return false;
            }
        }
        
        public static void SetString(string key, string value)
        {
            // These thin wrappers are the single path every property above takes into PlayerPrefs.
            PlayerPrefs.SetString(key, value);
        }

        public static string GetString(string key, string defaultStr = "")
        {
            // If the key is absent, the default is returned and is not written.
            return PlayerPrefs.GetString(key, defaultStr);
        }
        
        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static float GetFloat(string key, float defaultFloat = 0)
        {
            return PlayerPrefs.GetFloat(key, defaultFloat);
        }

        public static void SetInt(string key, int value)
        {
            // SetInt and GetInt back all the int properties and the 0/1 flags.
            PlayerPrefs.SetInt(key, value);
        }
        public static int GetInt(string key, int defaultInt = 0)
        {
            return PlayerPrefs.GetInt(key, defaultInt);
        }

        public static void SetLong(string key, long value)
        {
            // PlayerPrefs has no 64-bit integer type, so a long is stored as its decimal string;
            // for example, 5000000000 becomes "5000000000".
            PlayerPrefs.SetString(key, value.ToString());
        }

        public static long GetLong(string key, long defaultLong = 0)
        {
            // With no stored value, the default is turned into text and parsed straight back. A
            // stored string that is not a number throws from Convert.ToInt64, and this method does
            // not catch it.
            return Convert.ToInt64(PlayerPrefs.GetString(key, defaultLong.ToString()));
        }

        //存一个整形数组
        public static void SetIntArray(string key, int[] value)
        {
            // Each element gets its own key, the base key + "IntArray" + index; for key "a" and
            // {4,7}, that writes "aIntArray0"=4 and "aIntArray1"=7. A null array throws here.
            for (int i = 0; i < value.Length; i++)
            {
                PlayerPrefs.SetInt(key + "IntArray" + i, value[i]);
            }
            // The count is written last under key + "IntArray" (2 in the example). Keys left over
            // from an earlier, longer array stay stored but are never read, because reads go only
            // up to this count.
            PlayerPrefs.SetInt(key + "IntArray", value.Length);
        }

        public static int[] GetIntArray(string key)
        {
            // With a count of 0 or no count at all, the result is a one-element array {0} rather
            // than an empty one, so an empty array written earlier reads back with length 1.
            int[] returnValue = new int[1];
            if (PlayerPrefs.GetInt(key + "IntArray") != 0)
            {
                // The array is sized from the stored count, and each element is read with GetInt's
                // default of 0 if its key is missing.
                returnValue = new int[PlayerPrefs.GetInt(key + "IntArray")];
                for (int i = 0; i < returnValue.Length; i++)
                {
                    returnValue[i] = PlayerPrefs.GetInt(key + "IntArray" + i);
                }
            }
            return returnValue;
        }

        //存一个浮点数数组
        public static void SetFloatArray(string key, float[] value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                // This uses the same layout as the int version, with "FloatArray" as the infix.
                PlayerPrefs.SetFloat(key + "FloatArray" + i, value[i]);
            }
            PlayerPrefs.SetInt(key + "FloatArray", value.Length);
        }

        public static float[] GetFloatArray(string key)
        {
            // With no stored count, this returns a single 0f element.
            float[] returnValue = new float[1];
            if (PlayerPrefs.GetInt(key + "FloatArray") != 0)
            {
                returnValue = new float[PlayerPrefs.GetInt(key + "FloatArray")];
                for (int i = 0; i < returnValue.Length; i++)
                {
                    returnValue[i] = PlayerPrefs.GetFloat(key + "FloatArray" + i);
                }
            }
            return returnValue;
        }

        //存一个字符串数组
        public static void SetStringArray(string key, string[] value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                // This uses the same layout, with "StringArray" as the infix; a null element
                // passed here is handed to PlayerPrefs as is.
                PlayerPrefs.SetString(key + "StringArray" + i, value[i]);
            }
            PlayerPrefs.SetInt(key + "StringArray", value.Length);
        }

        public static string[] GetStringArray(string key)
        {
            // With no stored count, the result has length 1 and its one element is null, not an
            // empty string.
            string[] returnValue = new string[1];
            if (PlayerPrefs.GetInt(key + "StringArray") != 0)
            {
                returnValue = new string[PlayerPrefs.GetInt(key + "StringArray")];
                for (int i = 0; i < returnValue.Length; i++)
                {
                    returnValue[i] = PlayerPrefs.GetString(key + "StringArray" + i);
                }
            }
            return returnValue;
        }

        public static bool HasGetKey(string key)
        {
            // This checks the raw key only. Values saved with suffixed layouts are not found by
            // their base key: a bool saved with SetBool("x") lives under "xBool", and a long's key
            // holds a string.
            return PlayerPrefs.HasKey(key);
        }
        //清空所有系统信息
        public static void CleanAllKey()
        {
            // Every PlayerPrefs entry is erased, including keys that are not defined in this
            // class. The in-memory playerTimeTasks cache is not reset, so PlayerTimeTasks still
            // returns the old object afterwards.
            PlayerPrefs.DeleteAll();
        }

        #region 数据集合

        #region 钻石宝箱
        
        //钻石宝箱
        public const int DiamondChestMaxCount = 5;
        /// <summary>
        /// The private const strings in this region are the literal PlayerPrefs keys; changing one
        /// orphans values already saved under it.
        /// </summary>
        private const string PrefKey_DiamondChestCount = "DiamondChestCount";
        
        public static int DiamondChestCount
        {
            // A player with no stored value reads the maximum of 5. The setter does not clamp, so
            // values above 5 or below 0 are stored as given.
            get => GetInt(PrefKey_DiamondChestCount, DiamondChestMaxCount);
            set => SetInt(PrefKey_DiamondChestCount, value);
        }

        //钻石宝箱
        public const int DiamondChestCoolTime = 120;//2mins
        private const string PrefKey_DiamondChestTime = "DiamondChestTime";
        
        public static long DiamondChestTime
        {
            // 0 means no timestamp has been stored yet.
            get => GetLong(PrefKey_DiamondChestTime, 0L);
            set => SetLong(PrefKey_DiamondChestTime, value);
        }
        #endregion

        #region 金币宝箱
        
        //金币宝箱
        public const int FreeGoldChestMaxCount = 5;
        /// <summary>
        /// This has the same 120 cooldown value as the diamond chest, but it is a separate
        /// constant, so the two can be changed apart.
        /// </summary>
        public const int FreeGoldChestCoolTime = 120;//2min
        private const string PrefKey_FreeGoldChestCount = "FreeGoldChestCount";
        private const string PrefKey_FreeGoldChestTime = "FreeGoldChestTime";

        public static int FreeGoldChestCount
        {
            // The free gold chest count also starts full, at 5, with no clamping on set.
            get => GetInt(PrefKey_FreeGoldChestCount, FreeGoldChestMaxCount);
            set => SetInt(PrefKey_FreeGoldChestCount, value);
        }

        public static long FreeGoldChestTime
        {
            // This is a long string under its own key, 0 when absent.
            get => GetLong(PrefKey_FreeGoldChestTime, 0L);
            set => SetLong(PrefKey_FreeGoldChestTime, value);
        }
        #endregion

        #region 无尽

        /// <summary>
        /// These endless-mode keys repeat the "PrefKey_" prefix inside the stored string, so the
        /// saved key is "PrefKey_EndlessHaveChoosen" and so on.
        /// </summary>
        private const string PrefKey_EndlessHaveChoosen = "PrefKey_EndlessHaveChoosen";
        private const string PrefKey_EndlessChoosen = "PrefKey_EndlessChoosen";
        private const string PrefKey_SkillPanelChoosen = "PrefKey_SkillPanelChoosen";
        private const string PrefKey_SkillPanel2Choosen = "PrefKey_SkillPanel2Choosen";
        private const string PrefKey_EndlessHighestLevel = "PrefKey_EndlessHighestLevel";
        private const string PrefKey_DieWaitForAds = "PrefKey_DieWaitForAds";

        /// <summary>
        /// 已选过的词条
        /// </summary>
        public static string EndlessHaveChoosen
        {
            get => GetString(PrefKey_EndlessHaveChoosen, "");
            set => SetString(PrefKey_EndlessHaveChoosen, value);
        }
    
        /// <summary>
        /// 当前选中的词条
        /// </summary>
        public static string EndlessChoosen
        {
            get => GetString(PrefKey_EndlessChoosen, "");
            set => SetString(PrefKey_EndlessChoosen, value);
        }
    
        /// <summary>
        /// 奖励技能选中的词条
        /// </summary>
        public static string SkillPanelChoosen
        {
            get => GetString(PrefKey_SkillPanelChoosen, "");
            set => SetString(PrefKey_SkillPanelChoosen, value);
        }
    
        /// <summary>
        /// This is the second skill-panel choice, kept apart from SkillPanelChoosen and empty until
        /// set.
        /// </summary>
        public static string SkillPanel2Choosen
        {
            get => GetString(PrefKey_SkillPanel2Choosen, "");
            set => SetString(PrefKey_SkillPanel2Choosen, value);
        }
        /// <summary>
        /// 无限模式中，单局游戏关卡的最高等级
        /// </summary>
        public static int EndlessHighestLevel
        {
            // This starts at 1 rather than 0.
            get => GetInt(PrefKey_EndlessHighestLevel, 1);
            set => SetInt(PrefKey_EndlessHighestLevel, value);
        }
        
        public static int DieWaitForAds
        {
            // This is an int flag, 0 when unset.
            get => GetInt(PrefKey_DieWaitForAds, 0);
            set => SetInt(PrefKey_DieWaitForAds, value);
        }
        
        #endregion
        
        //史诗宝箱 钻石 看广告
        public const int EpicChestMaxCount = 1;
        private const string PrefKey_EpicChestCount = "EpicChestCount";
        public static int EpicChestCount
        {
            // This starts full at EpicChestMaxCount, which is 1.
            get => GetInt(PrefKey_EpicChestCount, EpicChestMaxCount);
            set => SetInt(PrefKey_EpicChestCount, value);
        }
    
        public const int EpicChestCoolTime = 259200;//3day = 3x24x60x60s
        private const string PrefKey_EpicChestTime = "EpicChestTime";
        public static long EpicChestTime
        {
            // Unlike the other chest times, which default to 0, an unset value here reads as
            // EpicChestCoolTime, that is 259200.
            get => GetLong(PrefKey_EpicChestTime, EpicChestCoolTime);
            set => SetLong(PrefKey_EpicChestTime, value);
        }
    
        //保底数值
        public const int EpicChestGuarantCount = 0;
        private const string PrefKey_EpicChestGuarant = "EpicChestGuarant";
        public static long EpicChestGuarant
        {
            // The guarantee counter is a long whose default comes from the int constant 0.
            get => GetLong(PrefKey_EpicChestGuarant, EpicChestGuarantCount);
            set => SetLong(PrefKey_EpicChestGuarant, value);
        }
    
        private const string PrefKey_CurrentLevel = "CurrentLevel";

        public static int CurrentLevel
        {
            // This starts at level 1.
            get => GetInt(PrefKey_CurrentLevel, 1);
            set => SetInt(PrefKey_CurrentLevel, value);
        }
        
        // 能量 无尽模式
        //可挑战次数的每日最大值
        public const int EndlessDailyMaxCount = 3;
        private const string PrefKey_EndlessCount = "EndlessCount";
        //可挑战次数
        public static int EndlessCount
        {
            // A fresh save reads the full daily allowance of 3; the setter does not cap it.
            get => GetInt(PrefKey_EndlessCount, EndlessDailyMaxCount);
            set => SetInt(PrefKey_EndlessCount, value);
        }
        private const string PrefKey_EndlessTime = "EndlessTime";

        public static long EndlessTime
        {
            // This is a long string, 0 until the first write.
            get => GetLong(PrefKey_EndlessTime, 0L);
            set => SetLong(PrefKey_EndlessTime, value);
        }
        //无尽
        
        
        //奖励TAG
        private const string PrefKey_LastReward = "LastReward";

        public static int LastReward
        {
            // This is an int tag, 0 when absent.
            get => GetInt(PrefKey_LastReward, 0);
            set => SetInt(PrefKey_LastReward, value);
        }
        
        
        //体力
        //PrefKey_Energy 是记录体力中数量
        private const string PrefKey_Energy = "Energy";
        //体力恢复的时间
        private const string PrefKey_EnergyCounter = "EnergyCounter";

        //体力最大值
        public const int Energy_Max = 20;
        
        //恢复的冷却时间
        public const int Energy_RecoverSec = 360;//6(60s) mins
        
        //看广告可恢复每日最大值
        public const int Energy_AdDailyCount = 4;
        
        //看广告可恢复数量
        private const string PrefKey_EnergyAdCount = "EnergyAd";

        //广告恢复的冷却时间
        public const int Energy_AdRecoverSec = 360;//6(60s) mins
        
        //广告恢复的时间
        private const string PrefKey_EnergyAdCounter = "EnergyAdCounter";
        
        public static int Energy
        {
            // An unset value reads as full energy, which is Energy_Max (20), and the setter does
            // not clamp it to that limit.
            get => GetInt(PrefKey_Energy, Energy_Max);
            set => SetInt(PrefKey_Energy, value);
        }
    
        public static long EnergyCounter
        {
            // This is the timestamp for energy recovery, stored as a long and 0 when absent.
            get => GetLong(PrefKey_EnergyCounter, 0);
            set => SetLong(PrefKey_EnergyCounter, value);
        }
    
        public static int Energy_AdCount
        {
            // This starts at Energy_AdDailyCount (4) while unset.
            get => GetInt(PrefKey_EnergyAdCount, Energy_AdDailyCount);
            set => SetInt(PrefKey_EnergyAdCount, value);
        }

        public static long EnergyAdCounter
        {
            // This is a separate timestamp for ad-based recovery, 0 when absent.
            get => GetLong(PrefKey_EnergyAdCounter, 0);
            set => SetLong(PrefKey_EnergyAdCounter, value);
        }
        
        private const string PrefKey_ChestKey_1 = "ChestKey_1";
        private const string PrefKey_ChestKey_2 = "ChestKey_2";
 
        public static int ChestKey_1
        {
            // The two chest key counts are independent ints, each 0 by default.
            get => GetInt(PrefKey_ChestKey_1, 0);
            set => SetInt(PrefKey_ChestKey_1, value);
        }

        public static int ChestKey_2
        {
            get => GetInt(PrefKey_ChestKey_2, 0);
            set => SetInt(PrefKey_ChestKey_2, value);
        }

        /// <summary>
        /// 每日新装备标记
        /// </summary>
        private const string PrefKey_NewEquipFlag = "NewEquipFlag";
        public static string NewEquipFlag
        {
            // This is a string flag that reads as empty while unset.
            get => GetString(PrefKey_NewEquipFlag, String.Empty);
            set => SetString(PrefKey_NewEquipFlag, value);
        }
        
        /// <summary>
        /// 每日新技能标记
        /// </summary>
        private const string PrefKey_NewSkillFlag = "NewSkillFlag";
        public static int NewSkillFlag
        {
            // Unlike NewEquipFlag, the skill flag is an int.
            get => GetInt(PrefKey_NewSkillFlag, 0);
            set => SetInt(PrefKey_NewSkillFlag, value);
        }
        
        /// <summary>
        /// 当前拥有的技能和装备
        /// </summary>
        private const string PrefKey_PlayerItems = "PlayerItems";
        public static string PlayerItems
        {
            // While unset, this returns the JSON text of an empty object, built by JsonUtilityPlus
            // on every read and never stored.
            get => GetString(PrefKey_PlayerItems, JsonUtilityPlus.ToString(JsonValue.Object()));
            set => SetString(PrefKey_PlayerItems, value);
        }
        
        /// <summary>
        /// 玩家每个升级的时间戳
        /// </summary>
        private const string PrefKey_TimeTasks = "TimerTasks";
        /// <summary>
        /// This stays null until PlayerTimeTasks is first read, and from then on it is the single
        /// shared instance.
        /// </summary>
        private static TimeTasks playerTimeTasks;

        public static TimeTasks PlayerTimeTasks
        {
            get
            {
                // The load happens only once per process; later writes to the key from elsewhere
                // are not picked up, because the cached object keeps being returned.
                if (playerTimeTasks == null)
                {
                    // A missing key parses from "{}", which gives a TimeTasks whose fields all
                    // hold their default values.
                    playerTimeTasks = JsonUtility.FromJson<TimeTasks>(GetString(PrefKey_TimeTasks, "{}"));
                }
                return playerTimeTasks;
            }
        }

        public static void SavePlayerTimeTasks()
        {
            // This serializes the cached instance itself. Callers change the object returned by
            // PlayerTimeTasks and then call this method, and changes are lost if it is not called.
            var jsonString = JsonUtility.ToJson(playerTimeTasks);
            SetString(PrefKey_TimeTasks,jsonString);
        }
        
        /// <summary>
        /// 免费复活的次数
        /// </summary>
        private const string PrefKey_ReviveFree = "ReviveFree";
        public static int ReviveFree
        {
            // This is the count of free revives, 0 by default.
            get => GetInt(PrefKey_ReviveFree, 0);
            set => SetInt(PrefKey_ReviveFree, value);
        }	
    
        /// <summary>
        /// 第一次免费复活
        /// </summary>
        private const string PrefKey_ReviveFrist = "ReviveFrist";
        public static int ReviveFrist
        {
            // The key is spelled "ReviveFrist" and must be kept that way for existing data to be
            // read.
            get => GetInt(PrefKey_ReviveFrist, 0);
            set => SetInt(PrefKey_ReviveFrist, value);
        }
        
        /// <summary>
        /// 赛季通行证
        /// </summary>
        private const string PrefKey_SeasonPass = "SeasonPass";
        public static string SeasonPass
        {
            // This is a caller-formatted string, empty until set.
            get => GetString(PrefKey_SeasonPass, String.Empty);
            set => SetString(PrefKey_SeasonPass, value);
        }
        
        private const string PrefKey_ChestUnLock = "ChestUnLock";
        private const string PrefKey_EquipUnLock = "EquipUnLock";
        public static bool IsUnLockChest
        {
            // The bools are stored as 1/0 ints; any stored value above 0 reads as true, and the
            // setter writes only 1 or 0.
            get => GetInt(PrefKey_ChestUnLock, 0) > 0;
            set => SetInt(PrefKey_ChestUnLock, value ? 1 : 0);
        }
    
        public static bool IsUnLockEquip
        {
            get => GetInt(PrefKey_EquipUnLock, 0) > 0;
            set => SetInt(PrefKey_EquipUnLock, value ? 1 : 0);
        }
        private const string PrefKey_GameClear = "GameClear";
    
        /// <summary>
        /// 结局动画重放
        /// </summary>
        public static bool GameClear
        {
            // This uses the same 0/1 int storage as the unlock flags, false while unset.
            get => GetInt(PrefKey_GameClear, 0) > 0;
            set => SetInt(PrefKey_GameClear, value ? 1 : 0);
        }

        #endregion

        public static string GetRoleModeName()
        {
            // This returns the same fixed name on every call and does not read any saved data.
            return "Panda_Armor";
        }
        
        /// <summary>
        /// On every access this parses PlayerLevelUpData as JSON and reads its "Level" field as an
        /// int; nothing is cached, so each read parses the string again.
        /// </summary>
        public static int PlayerLevel => JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData).Get("Level").GetInt();
    }
