#region 技能AI条件枚举
namespace AI
{
    /// <summary>
    /// None is 0, so a default field means no condition. The rest are explicit from 1 to 17, so
    /// reordering keeps their numbers.
    /// </summary>
    public enum Condition
    {
        None=0,
        BelowHp =1,     //低于某个血量
        ExceedHp =2,    //高于某个血量
        FoundEnemy =3,  //发现敌人
        BeAttack =4,    //受击
        SkillCD =5,       //技能CD
        CanGoToPlan =6, //可以前往某点
        HaveScore =7,   //道具刷新
        LavaWillChange=8, //岩浆即将变化
        ReceiveGuideMsg=9,  //Guide接收到message
        JoyStickStop=10, //摇杆停住了
        NotUsingSkill =11, //没有在释放技能，瞬间技能不在
        WaitMoment =12, //等待一个时刻
        WaitPublicCD = 13, //公共CD
        SummonNumLimit = 14, //召唤生物条件
        PlayerState = 15, //检查玩家状态
        RobotCanAttack = 16, //机器人可以攻击
        OtherDistance = 17, //与其他角色的距离
    }
}
#endregion
