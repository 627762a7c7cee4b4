//不引用 SkillTrigger 命名空间的配置所用的攻击定身触发器
public class SkillTrigger_AttackMoveHolding : SkillTrigger.SkillTrigger_AttackMoveHolding
{
    /// <summary>
    /// Forwards all arguments to the base trigger unchanged; limitMove, isAttack and autoFinish all
    /// default to true.
    /// </summary>
    public SkillTrigger_AttackMoveHolding(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition,
        bool limitMove = true, bool isAttack = true, bool autoFinish = true)
        : base(index, subSkillBase, condition, limitMove, isAttack, autoFinish)
    {
    }
}
