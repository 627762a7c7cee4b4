//角色消息号：释放技能 / 直接生成并释放技能
public enum PlayerSection : ushort
{
    /// <summary>
    /// Values are explicit and sparse, so reordering members leaves their message numbers
    /// unchanged.
    /// </summary>
    CreateSkill = 102,
    CreateRuneSkill = 118,
}
