/// <summary>
/// Pairs a MonsID with a BelongBossID; both are plain ints with no checks.
/// </summary>
public struct SubMonsData
{
    public int BelongBossID;
    public int MonsID;
}
