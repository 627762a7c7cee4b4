#region 技能Action执行action类型
namespace AI
{
    /// <summary>
    /// Values are explicit from 1 to 19, so zero matches no action and a default-initialized field
    /// names none.
    /// </summary>
    public enum ActionType
    {
        UseSkill=1,     //使用技能
        GetScore=2,     //可降落的
        Expression=3,   //表态
        Escape=4,       //逃跑
        Saunter=5,      //根据距离 决定停留
        GoToLand=6,     //降落
        GoToSaveLand=7, //降落到安全降的
        UseMoveSkill=8,     //使用移动技能
        GoToPos=9,      //前往某个位置
        Stand=10,       //站立
        UseSkillOnly = 11, //只释放技能
        MoveForward =12, //向前移动
        Follow = 13, //跟随
        FixedPath=14, //按照自动的path移动
        MoveToTarget = 15, //向目标移动
        MoveForwardAndTarget = 16, //向前走的同时看向目标
        MoveForwardTurnToTarget = 17, //向前走，路线偏近目标
        AstarFollow = 18, //astar寻路跟随至目标
        AstarFollowAndKillSelf = 19, //astar寻路跟随至目标，随机时间后死亡
    }
}
#endregion
