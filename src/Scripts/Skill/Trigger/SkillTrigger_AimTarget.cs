//不引用 SkillTrigger 命名空间的配置所用的瞄准触发器
public class SkillTrigger_AimTarget : SkillTrigger.SkillTrigger_AimTarget
{
    /// <summary>
    /// Forwards all arguments to the base trigger; the defaults are once true, update false,
    /// randomEulerY 0 and changeSkillEuler true.
    /// </summary>
    public SkillTrigger_AimTarget(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition,
        bool once = true, bool update = false, float randomEulerY = 0, bool changeSkillEuler = true)
        : base(index, subSkillBase, condition, once, update, randomEulerY, changeSkillEuler)
    {
    }
}
