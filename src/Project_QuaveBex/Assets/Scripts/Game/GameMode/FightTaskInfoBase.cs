//战斗内任务的一条记录：类型与数量；同类的记录合并计数
public class FightTaskInfoBase
{
    public TaskType TaskType;
    public int Count;

    public FightTaskInfoBase(TaskType taskType, int count)
    {
        TaskType = taskType;
        Count = count;
    }

    /// <summary>
    /// Matches on task type alone and ignores Count; subclasses can override it to compare more.
    /// </summary>
    public virtual bool CheckCondition(FightTaskInfoBase info)
    {
        return info.TaskType == TaskType;
    }
}
