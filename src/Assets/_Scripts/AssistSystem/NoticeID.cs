/// <summary>
/// Notice identifiers stored as ushort with fixed explicit values.
/// </summary>
public enum NoticeID : ushort
{
    SKILL_ADD_FX = 105,
    FX_PLAY_FINISH = 106,
}
