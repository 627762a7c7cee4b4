namespace SkillTrigger
{
    //武器技能（环绕武器）配置，主技能由子类给出
    public abstract class SkillConfigWpon : SkillConfigBase_Abs
    {
    }
}
