/// <summary>
/// Two ids with implicit values 0 and 1 in declaration order.
/// </summary>
public enum GameCenterID
{
    PlayerRank,
    Magic_Diamond,
}
