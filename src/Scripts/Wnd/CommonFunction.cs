/*
 * Static helpers shared by UI windows and save data: null-tolerant widget setters, item pooling
 * under a parent, string and time formatting, a coroutine POST, and currency, item, equipment and
 * reward changes. The gold, diamond and energy helpers edit GameDataManager values and, on
 * success, announce the change through RefreshCurrency on both Messenger and MgrBroadCast. Item
 * counts and equipment records live as JSON strings; each change parses the whole string with
 * JsonUtilityPlus, edits the JsonValue and writes the string back. AddNewReward routes a reward
 * row to these helpers by its type. Timestamps are Unix seconds, except GetNowLongTime, which
 * returns increasing milliseconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

//界面与数据的公用方法
public static class CommonFunction
{
    //签名用的密钥
    public const string md5Sign = "Offine_Leaderboard_Sign";
    //一颗钻石换的金币
    public const int Diamond2Gold = 24;
    /// <summary>
    /// ColorToHex turns this into "EB4040": 0.92*255 = 234.6 rounds to 235, and 0.25*255 = 63.75
    /// rounds to 64.
    /// </summary>
    public static Color colorRed = new Color(0.92f, 0.25f, 0.25f, 1f);

    private static Material _matGray;
    /// <summary>
    /// Last value returned by GetNowLongTime; each later result is at least one above it.
    /// </summary>
    private static long _lastLongTime;

    public static Material matGray
    {
        get
        {
            // Unity's == treats a destroyed material as null, so the one shared gray material is
            // built on first use and rebuilt if destroyed.
            if (_matGray == null)
            {
                _matGray = new Material(Shader.Find("UI/Gray"));
            }
            return _matGray;
        }
    }

    #region 界面
    public static void SetText(TextMeshProUGUI txt, string str)
    {
        if (txt != null)
        {
            txt.text = str;
        }
    }

    //语言表文字
    public static void SetText(TextMeshProUGUI txt, int languageId, params object[] args)
    {
        SetText(txt, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(languageId, args));
    }

    public static void SetColor(TextMeshProUGUI txt, Color color)
    {
        if (txt != null)
        {
            txt.color = color;
        }
    }

    public static void SetObjActive(GameObject obj, bool state)
    {
        // Null objects are ignored, and SetActive is called only when activeSelf differs from the
        // wanted state.
        if (obj != null && obj.activeSelf != state)
        {
            obj.SetActive(state);
        }
    }

    public static void SetEnable(Behaviour behaviour, bool enable)
    {
        if (behaviour != null)
        {
            behaviour.enabled = enable;
        }
    }

    //点击物体（没有按钮组件则加上）
    public static void SetButtonClick(GameObject obj, Action<GameObject> onClick)
    {
        if (obj == null)
        {
            return;
        }
        Button button = obj.GetComponent<Button>();
        if (button == null)
        {
            button = obj.AddComponent<Button>();
        }
        // Clearing first makes repeated calls replace the handler rather than stack it. This
        // overload plays no sound and passes the clicked object back.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => onClick(obj));
    }

    public static void SetButtonClick(Button button, UnityAction onClick, bool playSound = true)
    {
        if (button == null)
        {
            return;
        }
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            // The click sound plays before the handler, and only when playSound is set and the
            // music manager exists.
            if (playSound && MgrMusic.Instance != null)
            {
                MgrMusic.Instance.SoundPlayShot(MgrMusic.Sound_Click);
            }
            onClick();
        });
    }

    public static Sprite loadSprite(string spriteName)
    {
        return BaseMgrSingleton<MgrSprite>.Instance.GetSprite(spriteName);
    }

    public static void SetIcon(Image img, string spriteName)
    {
        if (img == null)
        {
            return;
        }
        // A null or empty name hides the image and clears its sprite instead of loading one.
        img.enabled = !string.IsNullOrEmpty(spriteName);
        img.sprite = img.enabled ? loadSprite(spriteName) : null;
    }

    //置灰（clickable 为 false 时同时禁用按钮）
    public static void SetGray(GameObject obj, bool gray, bool clickable = true)
    {
        if (obj == null)
        {
            return;
        }
        // Passing true includes inactive children. A null material returns each graphic to its
        // default.
        foreach (Graphic graphic in obj.GetComponentsInChildren<Graphic>(true))
        {
            graphic.material = gray ? matGray : null;
        }
        Button button = obj.GetComponent<Button>();
        // Only the Button on obj itself is touched, and only when clickable is false. With
        // clickable true, a grayed button stays pressable.
        if (!clickable && button != null)
        {
            button.interactable = !gray;
        }
    }

    //在 parent 下复制一个 item
    public static GameObject GetItemWnd(GameObject parent, GameObject item)
    {
        GameObject obj = Object.Instantiate(item, parent.transform);
        obj.SetActive(true);
        return obj;
    }

    //取 parent 下第 index 个子项，不够就照第一个复制
    public static T GetNewItem<T>(ref List<T> list, int index, Transform parent) where T : Component
    {
        if (list == null)
        {
            list = new List<T>();
        }
        // Reuses existing children in order, then clones. Example: an empty list, two children
        // with T and index 3 add children 0 and 1, then two clones; each clone joins parent, so
        // the child check keeps failing for later slots.
        while (list.Count <= index)
        {
            T item = list.Count < parent.childCount ? parent.GetChild(list.Count).GetComponent<T>() : null;
            if (item == null)
            {
                // With an empty list, the template is the first T under parent, inactive ones
                // included, so parent must hold at least one T.
                item = Object.Instantiate(list.Count > 0 ? list[0] : parent.GetComponentInChildren<T>(true), parent);
            }
            list.Add(item);
        }
        // Only the requested item is activated; callers hide unused items themselves.
        list[index].gameObject.SetActive(true);
        return list[index];
    }

    public static Color GetQualityColor(int quality)
    {
        // Qualities 2 to 5 get their own colour; every other value falls back to white.
        switch (quality)
        {
            case 2:
                return new Color(0.35f, 0.85f, 0.35f, 1f);
            case 3:
                return new Color(0.3f, 0.6f, 1f, 1f);
            case 4:
                return new Color(0.75f, 0.4f, 1f, 1f);
            case 5:
                return new Color(1f, 0.6f, 0.15f, 1f);
            default:
                return Color.white;
        }
    }

    public static string GetQualityImgName(int quality, bool normal = false)
    {
        // The quality is clamped to 1..5 and made zero-based: 3 gives "Quality_2", 0 gives
        // "Quality_0", 9 gives "Quality_4", and normal with 3 gives "Quality_Normal_2".
        return (normal ? "Quality_Normal_" : "Quality_") + (Mathf.Clamp(quality, 1, 5) - 1);
    }

    public static string GetEquipTypeIcon(EquipType type)
    {
        return "Icon_" + type;
    }

    public static string ColorToHex(Color color)
    {
        // Returns six uppercase hex digits RRGGBB, with no # and no alpha.
        return Mathf.RoundToInt(color.r * 255).ToString("X2") + Mathf.RoundToInt(color.g * 255).ToString("X2") + Mathf.RoundToInt(color.b * 255).ToString("X2");
    }

    public static string GetBattleTips_1()
    {
        return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(101203);
    }

    public static string GetBattleTips_3()
    {
        return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(101205);
    }

    public static string GetMovieGuideString(int step)
    {
        return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200303 + step);
    }

    //限制在屏幕内
    public static Vector3 WorldPositionLimitedToScreen(Vector3 pos)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            return pos;
        }
        // Viewport z keeps the point's depth, so only x and y are pulled into the 5%..95% band.
        // Without a main camera, pos is returned unchanged.
        Vector3 viewport = camera.WorldToViewportPoint(pos);
        viewport.x = Mathf.Clamp(viewport.x, 0.05f, 0.95f);
        viewport.y = Mathf.Clamp(viewport.y, 0.05f, 0.95f);
        return camera.ViewportToWorldPoint(viewport);
    }

    public static Vector3 GetGroundPoint(Vector3 pos)
    {
        RaycastHit hit;
        // The ray starts 50 units above pos and runs 100 down on all layers, so it finds ground
        // between 50 above and 50 below; on a miss, y becomes 0.
        if (Physics.Raycast(new Ray(pos + Vector3.up * 50f, Vector3.down), out hit, 100f, -1))
        {
            return hit.point;
        }
        return new Vector3(pos.x, 0f, pos.z);
    }

    //from 看向 to 的 y 角度 [0,360)
    public static float GetAngle_360(Vector3 from, Vector3 to)
    {
        // Atan2 takes x first, so 0 faces +z and 90 faces +x; a target along -x gives -90, which
        // becomes 270.
        float angle = (float)Math.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg;
        return angle < 0 ? angle + 360f : angle;
    }
    #endregion

    #region 字符串
    public static string ClearSpace(string str)
    {
        return string.IsNullOrEmpty(str) ? str : str.Trim();
    }

    public static string[] ParseString(string str)
    {
        // Splits on both '|' and ','. Unlike ValueParseTool.ToStrs, empty input gives null, not an
        // empty array.
        return string.IsNullOrEmpty(str) ? null : str.Split('|', ',');
    }

    public static List<int> ConvertStringToListInt(string str, char separator)
    {
        // Non-numeric parts become 0 and decimals truncate, so "1,2.9,x" with ',' gives 1, 2, 0.
        return new List<int>(ValueParseTool.ToInts(str, separator));
    }

    public static string ParseSecondsToString(int seconds)
    {
        // Negative input shows as "00:00". Under an hour the format is mm:ss (59 gives "00:59");
        // above that, hours come from TotalHours, so 3725 gives "01:02:05" and 90000 gives
        // "25:00:00".
        seconds = Mathf.Max(0, seconds);
        TimeSpan span = TimeSpan.FromSeconds(seconds);
        return seconds >= 3600 ? ((int)span.TotalHours).ToString("D2") + span.ToString(@"\:mm\:ss") : span.ToString(@"mm\:ss");
    }

    public static string GetRandomString(int length)
    {
        const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < length; i++)
        {
            // The int Range excludes its upper bound, so indices run 0..51 across the 52 letters.
            sb.Append(chars[Random.Range(0, chars.Length)]);
        }
        return sb.ToString();
    }

    public static string GetRandomString2(int length)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < length; i++)
        {
            sb.Append(Random.Range(0, 10));
        }
        return sb.ToString();
    }

    public static string GetDeviceLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        if (culture.Name.StartsWith("zh"))
        {
            // "zh-TW" or any name with Hant gives Chinese2, and "zh-CN" gives Chinese; all non-zh
            // cultures give English.
            return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK") ? "Chinese2" : "Chinese";
        }
        return "English";
    }

    public static string UserMd5(string str)
    {
        using (MD5 md5 = MD5.Create())
        {
            // Hashes the UTF-8 bytes and writes two lowercase hex digits per byte, 32 characters
            // in all.
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
    #endregion

    #region 时间（秒级时间戳）
    public static long GetLongTime(DateTime time)
    {
        return new DateTimeOffset(time).ToUnixTimeSeconds();
    }

    public static int GetIntTime(DateTime time)
    {
        return (int)GetLongTime(time);
    }

    //当前毫秒时间，每次取都不重复（用作唯一Id）
    public static long GetNowLongTime()
    {
        // Two calls within the same millisecond t return t and t+1, and a clock moving backward
        // still yields larger values, so results never repeat within one run.
        _lastLongTime = Math.Max(_lastLongTime + 1, DateTimeOffset.Now.ToUnixTimeMilliseconds());
        return _lastLongTime;
    }

    //时间戳对应的日期 yyyyMMdd
    public static int GetDateTime(long time)
    {
        // Uses local time and the invariant culture, giving year*10000 + month*100 + day.
        return int.Parse(ToLocal(time).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
    }

    //两个时间戳相差的天数（按日期）
    public static int GetDays(this long now, long before)
    {
        // Compares local calendar dates rather than elapsed hours: 23:59 and 00:01 the next day
        // count as 1. A before later than now gives a negative result.
        return (ToLocal(now).Date - ToLocal(before).Date).Days;
    }

    private static DateTime ToLocal(long time)
    {
        return DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime;
    }

    //间隔 cdTime 秒才做一次
    public static void DoSomethingWithCDTime(string key, int cdTime, Action action)
    {
        // The stored time defaults to 0, so the first call runs. With cdTime 60 and a stored 1000,
        // now 1059 skips and now 1060 runs and stores 1060.
        long now = GetLongTime(DateTime.Now);
        if (now - GameDataManager.GetLong(key, 0) >= cdTime)
        {
            // The stamp is saved before action runs, so a throwing action still uses up the
            // cooldown.
            GameDataManager.SetLong(key, now);
            action();
        }
    }
    #endregion

    #region 网络
    //POST 请求，回调返回的文字，失败时为 "error"
    public static IEnumerator Post(string url, byte[] body, Dictionary<string, string> header, Action<string> callback)
    {
        // Must be run as a coroutine; the using block disposes the request after the callback.
        using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
        {
            if (body != null)
            {
                request.uploadHandler = new UploadHandlerRaw(body);
            }
            request.downloadHandler = new DownloadHandlerBuffer();
            if (header != null)
            {
                foreach (KeyValuePair<string, string> item in header)
                {
                    request.SetRequestHeader(item.Key, item.Value);
                }
            }
            yield return request.SendWebRequest();
            // Network and HTTP errors both give the literal "error" instead of the response text,
            // and the callback runs once either way.
            string answer = request.isNetworkError || request.isHttpError ? "error" : request.downloadHandler.text;
            if (callback != null)
            {
                callback(answer);
            }
        }
    }
    #endregion

    #region 玩家数据
    public static bool CanBuyByGD(long cost)
    {
        return GameDataManager.PlayerCurrencyGD >= cost;
    }

    //金币：costItem 为 true 时获得，false 时消耗（不够则打开钻石兑换）
    public static void ProcessingPlayerGold(long value, bool costItem, Action callback = null)
    {
        if (costItem)
        {
            // costItem true is the gaining branch; only gains are reported to the season pass
            // total-money task.
            GameDataManager.PlayerCurrencyGD += value;
            MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.GetMoney_Total, null, value);
        }
        else if (CanBuyByGD(value))
        {
            GameDataManager.PlayerCurrencyGD -= value;
        }
        else
        {
            // On a shortfall, the exchange window asks for ceil(need / 24) diamonds: holding 100
            // with 150 asked gives need 50 and 3 diamonds. The handler it gets repeats this spend;
            // callback and refresh run only from that repeat.
            long need = value - GameDataManager.PlayerCurrencyGD;
            BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>.Instance.Show(Mathf.CeilToInt((float)need / Diamond2Gold), () => ProcessingPlayerGold(value, false, callback));
            return;
        }
        if (callback != null)
        {
            callback();
        }
        RefreshCurrency();
    }

    //钻石：add 为 true 时获得，false 时消耗（不够则提示）
    public static void ProcessingPlayerCT(int value, bool add = true, Action callback = null)
    {
        if (add)
        {
            GameDataManager.PlayerCurrencyCT += value;
        }
        else if (GameDataManager.PlayerCurrencyCT >= value)
        {
            GameDataManager.PlayerCurrencyCT -= value;
        }
        else
        {
            // Not enough diamonds shows a hint and skips both the callback and the refresh.
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1010);
            return;
        }
        if (callback != null)
        {
            callback();
        }
        RefreshCurrency();
    }

    //体力：add 为 true 时获得，false 时消耗（不够则打开加体力界面）
    public static void ProcessingPlayerEnergy(int value, bool add, Action callback = null)
    {
        if (add)
        {
            GameDataManager.Energy += value;
        }
        else if (GameDataManager.Energy >= value)
        {
            // When energy was at or above Energy_Max before a positive spend, EnergyCounter is
            // stamped with the current Unix seconds.
            if (GameDataManager.Energy >= GameDataManager.Energy_Max && value > 0)
            {
                GameDataManager.EnergyCounter = GetLongTime(DateTime.Now);
            }
            GameDataManager.Energy -= value;
        }
        else
        {
            BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.OnOpen();
            return;
        }
        // Unlike gold and diamonds, the refresh here is broadcast before the callback.
        RefreshCurrency();
        if (callback != null)
        {
            callback();
        }
    }

    public static int GetPlayerItemCount(string itemId)
    {
        // Parses the whole PlayerItems JSON on every call; a missing id reads as 0.
        return JsonUtilityPlus.ToObject(GameDataManager.PlayerItems).Get(itemId).GetInt();
    }

    //道具：add 为 true 时获得，false 时消耗（不够则不执行）
    public static void ProcessingPlayerItem(string itemId, int num, bool add, Action callback = null)
    {
        int count = GetPlayerItemCount(itemId);
        // Spending more than is held returns silently, with no change and no callback.
        if (!add && count < num)
        {
            return;
        }
        JsonValue items = JsonUtilityPlus.ToObject(GameDataManager.PlayerItems);
        // Overwrites the entry with the new total (5 held plus 3 stores 8). Items broadcast no
        // currency refresh.
        items.Add(itemId, add ? count + num : count - num);
        GameDataManager.PlayerItems = JsonUtilityPlus.ToString(items);
        if (callback != null)
        {
            callback();
        }
    }

    private static void RefreshCurrency()
    {
        Messenger.Broadcast(MessengerEvent.RefreshCurrency);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonCurrency);
    }

    //新装备写入存档
    public static void AddNewEquip(string id, string equipId, int level, bool isNew)
    {
        string effect = string.Empty;
        JsonValue value = null;
        RefEquipList.Instance.GetNewEffect(ValueParseTool.ToInt(equipId), ref effect, ref value);
        JsonValue equip = JsonValue.Object();
        equip.Add("Id", id);
        equip.Add("EquipId", equipId);
        equip.Add("EquipLvl", level);
        if (!string.IsNullOrEmpty(effect))
        {
            equip.Add("Effect", effect);
        }
        if (value != null)
        {
            equip.Add("Value", value);
        }
        JsonValue equips = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
        // Records are keyed by id, so reusing an id replaces the earlier record.
        equips.Add(id, equip);
        GameDataManager.PlayerEquipData = JsonUtilityPlus.ToString(equips);
        if (isNew)
        {
            // New ids join a '|' separated list that CheckNewEquipFlag searches and
            // ClearNewEquipFlag empties.
            GameDataManager.NewEquipFlag = string.IsNullOrEmpty(GameDataManager.NewEquipFlag) ? id : GameDataManager.NewEquipFlag + "|" + id;
        }
        EquipData data = RefEquipList.Instance.Get(ValueParseTool.ToInt(equipId));
        if (data != null)
        {
            // Weapon and SubWeapon report the same season pass task; other types and unknown ids
            // report nothing.
            switch (data.EquipType)
            {
                case EquipType.Weapon:
                case EquipType.SubWeapon:
                    MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.GetWeapon);
                    break;
                case EquipType.Armor:
                    MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.GetArmor);
                    break;
                case EquipType.Ring:
                    MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.GetRing);
                    break;
            }
        }
    }

    public static bool CheckNewEquipFlag(string id)
    {
        // Matches whole entries only, so "12" is not found in a list holding "123".
        return Array.IndexOf(ValueParseTool.ToStrs(GameDataManager.NewEquipFlag), id) >= 0;
    }

    public static void ClearNewEquipFlag()
    {
        GameDataManager.NewEquipFlag = string.Empty;
    }

    //按奖励表发奖，multiple 为倍数
    public static void AddNewReward(RewardData data, float multiple = 1f)
    {
        if (data == null)
        {
            return;
        }
        // Amounts are floor(param * multiple): "100" with 1.5 gives 150, and "5" with 0.5 gives 2.
        // Types without a case here change nothing.
        switch ((RewardType)data.RewardType)
        {
            case RewardType.Gold:
                ProcessingPlayerGold(Mathf.FloorToInt(ValueParseTool.ToInt(data.RewardParam) * multiple), true);
                break;
            case RewardType.Diamond:
                ProcessingPlayerCT(Mathf.FloorToInt(ValueParseTool.ToInt(data.RewardParam) * multiple), true);
                break;
            case RewardType.Energy:
                ProcessingPlayerEnergy(Mathf.FloorToInt(ValueParseTool.ToInt(data.RewardParam) * multiple), true);
                break;
            case RewardType.Equip:
                // Equipment ignores multiple and gets a fresh GetNowLongTime id at level 1,
                // flagged as new.
                AddNewEquip(GetNowLongTime().ToString(), data.RewardParam, 1, true);
                break;
            case RewardType.Key_1:
                GameDataManager.ChestKey_1 += Mathf.FloorToInt(ValueParseTool.ToInt(data.RewardParam) * multiple);
                Messenger<int>.Broadcast(MessengerEvent.RefreshKeyState, 1);
                break;
            case RewardType.Key_2:
                GameDataManager.ChestKey_2 += Mathf.FloorToInt(ValueParseTool.ToInt(data.RewardParam) * multiple);
                Messenger<int>.Broadcast(MessengerEvent.RefreshKeyState, 2);
                break;
            case RewardType.Item:
            case RewardType.Chest:
                int[] param = ValueParseTool.ToInts(data.RewardParam, '_');
                // Param is "id_count": Item "7_3" with multiple 2 adds 6 of id 7, while Chest
                // counts 1, so it adds 2. RewardParam must hold at least the id.
                int num = data.RewardType == (int)RewardType.Item && param.Length > 1 ? param[1] : 1;
                ProcessingPlayerItem(param[0].ToString(), Mathf.FloorToInt(num * multiple), true);
                break;
        }
    }

    //抽奖得到的金币/钻石
    public static int GetParamByRewardType(RewardType type, string param, int add, int multiple)
    {
        // Param "50" with add 10 and multiple 2 gives 120. Only Gold and Diamond are credited;
        // other types just return the value.
        int value = (ValueParseTool.ToInt(param) + add) * multiple;
        if (type == RewardType.Gold)
        {
            ProcessingPlayerGold(value, true);
        }
        else if (type == RewardType.Diamond)
        {
            ProcessingPlayerCT(value, true);
        }
        return value;
    }

    public static string GoldParams(string gold, int multiple)
    {
        // Multiplies as long, so "2000000000" times 2 gives "4000000000" without wrapping.
        return (ValueParseTool.ToInt(gold) * (long)multiple).ToString();
    }

    public static void GoldFlyEffect(string gold)
    {
        ProcessingPlayerGold(ValueParseTool.ToInt(gold), true);
    }

    //每日任务、成就是否有可领取的
    public static void GetTaskRedDot(out bool daily, out bool achieve)
    {
        daily = HasTaskToGet(GameDataManager.PlayerDaliyTasks);
        achieve = HasTaskToGet(GameDataManager.PlayerTasks);
    }

    private static bool HasTaskToGet(string tasks)
    {
        JsonValue json = JsonUtilityPlus.ToObject(tasks);
        foreach (string key in json.GetKeys())
        {
            TaskData data = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(ValueParseTool.ToInt(key));
            // A task counts when it is in the table, its saved TaskStatus is 0 and its Value
            // parses to 0 or less; the first match returns true.
            if (data != null && json.Get(key).Get("TaskStatus").GetInt() == 0 && ValueParseTool.ToInt(data.Value) <= 0)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
}
