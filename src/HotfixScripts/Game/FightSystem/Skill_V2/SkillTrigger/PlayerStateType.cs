//角色状态计数的下标（playerStateNum）
public enum PlayerStateType
{
    /// <summary>
    /// These values are array indices, so they are fixed numbers rather than positions in the enum.
    /// </summary>
    NotHitBack = 40,
    Pickup = 41,
}
