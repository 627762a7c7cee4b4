//技能消息号（与各处直接写数字的消息号一致）
public static class GNotify
{
    public static class NotifyId
    {
        public const ushort HitTarget = 103;
        public const ushort OnApplySkillAction = 106;
        public const ushort ApplySkill_CommonTiggerHp = 111;
        /// <summary>
        /// 401 is the same value as NotifyIdDefine.AnimEvent.
        /// </summary>
        public const ushort OnAnimEnd = 401;
        /// <summary>
        /// SkillConst's NextSkillEvent_Notify and SkillEvent_Notify take their values from these
        /// two.
        /// </summary>
        public const ushort ApplySkill_CommonBroadcast = 150;
        public const ushort ApplySkill_BroadCondition = 151;
        public const ushort AddBuffForShield = 152;
    }
}
