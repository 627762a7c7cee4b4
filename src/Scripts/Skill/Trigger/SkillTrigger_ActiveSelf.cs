//不引用 SkillTrigger 命名空间的配置所用的显隐自身触发器
public class SkillTrigger_ActiveSelf : SkillTrigger.SkillTrigger_ActiveSelf
{
    /// <summary>
    /// Passes every argument through to the base trigger unchanged; finishShow defaults to false.
    /// </summary>
    public SkillTrigger_ActiveSelf(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition,
        bool active, int layer, bool finishShow = false)
        : base(index, subSkillBase, condition, active, layer, finishShow)
    {
    }
}
