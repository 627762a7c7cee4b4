//子技能的消息号
public static class MessageName
{
    /// <summary>
    /// 103 and 106 equal SkillConst's OnTrigger_Notify and FinishSkillCall.
    /// </summary>
    public const ushort Skill_Rotate_Collider = 103;
    public const ushort Skill_TriggerCheckEnd = 106;
    public const ushort Skill_DartBack = 107;
    public const ushort CancelCharge = 144;
}
