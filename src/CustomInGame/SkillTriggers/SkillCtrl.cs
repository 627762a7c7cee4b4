public static class SkillCtrl
{
    //动画参数 SkillNum 的取值
    public enum SkillAnim
    {
        Idle = 0,
        Action = 1,
    }
}
