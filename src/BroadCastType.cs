/// <summary>
/// Keys for MgrBroadCast listeners; each one names a kind of UI refresh sent through SendBroadCast.
/// </summary>
public enum BroadCastType
{
    UIRefreshRedDot,
    UIRefreshRedFree,
    UIRefreshBattleRecords,
    UIRefreshRights,
    UIRefreshPlayerRankData,
    UIRefreshCommonCurrency,
    UIRefreshCommonCurrency2,
    UIRefreshCommonCurrency3,
    UIRefreshPlayerLevelUp,
    UIRefreshBestToBuyModelData,
    UIRefreshCommonHero,
}
