//子任务的状态：未开始、进行中、已结束
public enum MissionState
{
    /// <summary>
    /// None is 0, so a new field of this type starts as None.
    /// </summary>
    None,
    Start,
    End
}
