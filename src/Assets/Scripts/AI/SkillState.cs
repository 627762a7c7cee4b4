namespace AI
{
    /// <summary>
    /// Shares names and numbers with the global SkillState. They are distinct types and need a cast
    /// between them.
    /// </summary>
    public enum SkillState
    {
        None = 0,       //空状态
        Ready = 1,      //准备状态, 冷却中
        Execute = 2,    //执行
        Finish =3,      //结束
    }
}
