/// <summary>
/// Aliases to SkillConst message ids under gameplay names, so SkillCollideEvent is 103 and
/// CommonAttackInterrupt is 106, the same as ColliderMsgId.
/// </summary>
public static class BEnum
{
    //子技能消息号
    public static class GameEvent
    {
        public const ushort SkillCollideEvent = SkillConst.OnTrigger_Notify;
        public const ushort CommonAttackInterrupt = SkillConst.FinishSkillCall;
        public const ushort Skill_DirFly = SkillConst.NotifyAroundFly;
        public const ushort Skill_ChainReset = SkillConst.SecondAimTarget_Notify;
        public const ushort Fist_Fire = SkillConst.Fire_Notify;
    }
}
