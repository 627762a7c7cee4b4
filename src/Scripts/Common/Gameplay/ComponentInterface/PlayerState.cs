//角色状态计数的下标（playerStateNum）
public enum PlayerState
{
    /// <summary>
    /// Values are counter slot indices, so renumbering a member changes which counter it refers to.
    /// </summary>
    ST_STONE = 2,
    Root = 32,
}
