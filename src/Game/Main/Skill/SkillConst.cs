//子技能消息号
public static class SkillConst
{
    /// <summary>
    /// 103 is also GNotify's HitTarget and MessageName's Skill_Rotate_Collider, so these ids are
    /// not unique across classes.
    /// </summary>
    public const ushort OnTrigger_Notify = 103;
    public const ushort CreateFx_Call = 105;
    public const ushort FinishSkillCall = 106;
    public const ushort NotifyAroundFly = 129;
    public const ushort SecondAimTarget_Notify = 130;
    public const ushort Fire_Notify = 132;
    public const ushort SkillAdvanceFinish = 134;
    public const ushort SkillShutdownCall = 135;
    /// <summary>
    /// These two take their values, 150 and 151, from GNotify and change with it.
    /// </summary>
    public const ushort NextSkillEvent_Notify = GNotify.NotifyId.ApplySkill_CommonBroadcast;
    public const ushort SkillEvent_Notify = GNotify.NotifyId.ApplySkill_BroadCondition;
}
