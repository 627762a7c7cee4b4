//上报事件名
public enum ReportType
{
    /// <summary>
    /// The values are implicit, so inserting a member shifts every later number.
    /// </summary>
    Init_Game,
    Init_Combat,
    Init_TutorialFinish,
    Data_PlayerLevel,
    Data_PlayerAttr,
    Data_LevelCompleted,
    Pass_Level,
    Pass_Purchase,
    Quest_FinishCount,
    Shop_DiamondToGold,
    Currency_Diamond,
    Currency_Gold,
    Ads_TypeCount,
}
