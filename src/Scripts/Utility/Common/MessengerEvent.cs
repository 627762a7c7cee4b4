/// <summary>
/// Event name constants for Messenger. Red-dot names must equal the string built by
/// RefreshRedDot(type), or the listener and the broadcaster never meet.
/// </summary>
public class MessengerEvent
{
    #region 触发刷新
    /// <summary>
    /// 更新货币
    /// </summary>
    public const string RefreshCurrency = "RefreshCurrency";

    /// <summary>
    /// 更新文本语言
    /// </summary>
    public const string RefreshLocalText = "RefreshLocalText";

    /// <summary>
    /// 更新装备
    /// </summary>
    public const string RefreshEquipData = "RefreshEquipData";

    /// <summary>
    /// 更新钥匙状态
    /// </summary>
    public const string RefreshKeyState = "RefreshKeyState";

    /// <summary>
    /// 保底次数
    /// </summary>
    public const string RefreshGuarantState = "RefreshGuarantState";

    /// <summary>
    /// 刷新红点
    /// </summary>
    public static string RefreshRedDot(string type)
    {
        // The type is upper-cased, so "equip" gives "RefreshRedDot_EQUIP", the same as
        // RefreshRedDot_Equip. A null type throws.
        return "RefreshRedDot_" + type.ToUpper();
    }

    /// <summary>
    /// 刷新装备红点
    /// </summary>
    public const string RefreshRedDot_Equip = "RefreshRedDot_EQUIP";

    /// <summary>
    /// 刷新商店红点
    /// </summary>
    public const string RefreshRedDot_Shop = "RefreshRedDot_SHOP";

    /// <summary>
    /// 刷新悬赏红点
    /// </summary>
    public const string RefreshRedDot_SPReward = "RefreshRedDot_SEASONPASS";

    /// <summary>
    /// 刷新试炼红点
    /// </summary>
    public const string RefreshRedDot_Trial = "RefreshRedDot_TRIAL";

    /// <summary>
    /// 刷新组合红点
    /// </summary>
    public const string RefreshRedDot_CombinePassive = "RefreshRedDot_CombinePassive";

    /// <summary>
    /// 刷新天赋红点
    /// </summary>
    public const string RefreshRedDot_Talent = "RefreshRedDot_TALENT";

    /// <summary>
    /// 任务记录
    /// </summary>
    public const string TaskRecord = "TaskRecord";

    /// <summary>
    /// 重置悬赏
    /// </summary>
    public const string ResetSeason = "ResetSeason";

    /// <summary>
    /// 解锁悬赏
    /// </summary>
    public const string UnlockSeason = "UnlockSeason";

    /// <summary>
    /// 悬赏刷新
    /// </summary>
    public const string RefreshSeasonInfo = "RefreshSeasonInfo";

    /// <summary>
    /// 悬赏奖励
    /// </summary>
    public const string RefreshSeasonReward = "RefreshSeasonReward";

    /// <summary>
    /// 悬赏任务
    /// </summary>
    public const string RefreshSeasonTask = "RefreshSeasonTask";

    /// <summary>
    /// 悬赏界面
    /// </summary>
    public const string UpdateSeasonLevelSlider = "UpdateSeasonLevelSlider";

    /// <summary>
    /// 解锁横向滚动按钮
    /// </summary>
    public const string UnlockScrollButton = "UnlockScrollButton";
    #endregion
}
