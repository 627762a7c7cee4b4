public partial class SkillCollider
{
    //技能碰撞体发给子技能的消息号
    public enum ColliderMsgId : ushort
    {
        /// <summary>
        /// Both ids come from SkillConst, so they equal 103 and 106.
        /// </summary>
        ReceiveHit = SkillConst.OnTrigger_Notify,
        EndSkill = SkillConst.FinishSkillCall,
    }
}
