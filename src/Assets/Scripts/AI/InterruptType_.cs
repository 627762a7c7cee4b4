/*
 * Interrupt policy for AI skills, values 0 to 2, from CantInterrupt through AfterTime.
 */
#region AI 技能有关枚举
namespace AI
{
    public enum InterruptType
    {
        CantInterrupt=0,        //不允许中断技能
        Any =1,                 //中断直接Destroy掉这个技能
        AfterTime =2,           //一段时间后自动中断
    }
}
#endregion
