/// <summary>
/// Room states whose implicit values run from 0 to 3 in declaration order.
/// </summary>
public enum GameRoomState
{
    None,
    WaitingPlayer,
    PrepareData,
    EnterGame,
}
