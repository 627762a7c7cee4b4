//环绕技能子技能的消息号
public enum SectionEnum : ushort
{
    /// <summary>
    /// Members take their values from SkillConst and CNotifyId constants at compile time and follow
    /// them if those change.
    /// </summary>
    NormalKnightTime = SkillConst.NotifyAroundFly,
    ResetPos = SkillConst.SecondAimTarget_Notify,
    SetFirePower = CNotifyId.UpdateFirePower,
}
