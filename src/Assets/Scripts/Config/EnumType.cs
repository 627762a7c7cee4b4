/// <summary>
/// Keys for timed events. No member has an explicit value, so each takes its position from zero:
/// ChatRefresh is 0, UIChatGridPosUpdate is 1, and so on to CommonTimeEvent at 26. TYPE_MAX, 27,
/// equals the number of members before it. Inserting a member anywhere shifts every later value.
/// </summary>
public  enum TimeDelegateType
    {
        ChatRefresh,

        UIChatGridPosUpdate,
        UIHintShow,
        UIChangeScenceRefreshPlayInfo,
        UIGuidChangeScenceDelay,
        UIRewardListShowExchange,
        UIRefreshTeamInviteText,
        SetModelShow,
        UISetAnim,
            UIWndRewardAnim,

            ContinuousKillTime,

            DayTaskDeleteTime,

            TaskCountDownTime,

        GuidRandomTips,
        TeamRandomTips,
        RobotRandomTips,
        UIOffLineNotice,

        UIFreeHeroTime,
        UIFreeSkillTime,
        UIFreeFaceTime,

        UINormalTradeTime,
        UISecretTradeTime,
        UIShopTime,

        UIMissingNetWorkNotice,

        ChatPrivateFriendInfoSetRefresh,

        UIShareTime,

        CommonTimeEvent,
        TYPE_MAX,
	}
