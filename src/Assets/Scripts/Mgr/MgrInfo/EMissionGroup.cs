//任务表的分组
public enum EMissionGroup
{
    /// <summary>
    /// Values start at 1, so 0 matches no named group.
    /// </summary>
    Frames = 1,
    Achievement = 2
}
