//语言表里常用文字的编号
public enum LanguageEnum
{
    /// <summary>
    /// The values are set explicitly, so new members must not reuse them.
    /// </summary>
    ClaimBtn = 1040,
    ExitBtn = 2021,
    GuideStep3 = 2084,
    RebornReviveBtn = 2095,
    LotteryRewardTitle = 2100,
}
