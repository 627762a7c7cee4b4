/// <summary>
/// Task kinds; values 2 and 4 are skipped, and the members after ScoreOneGame (5) run from 6 to 13.
/// </summary>
public enum TaskType
{
    None,
    KillTotal,
    AssistToTal = 3,
    ScoreOneGame = 5,
    UseRuneSkillOneGame,
    RankWinner,
    Match,
    GetSkillsOneGame,
    UseHookOneGame,
    DeadOneGame,
    GetItemTotal,
    CombineRuneSkillTotal
}
