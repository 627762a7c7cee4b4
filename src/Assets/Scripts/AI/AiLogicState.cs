namespace AI
{
    /// <summary>
    /// Hold is 0, so a freshly defaulted state reads as Hold.
    /// </summary>
    public enum AiLogicState
    {
        Hold = 0,        //空状态
        Running=1,       //执行状态
        Pause = 2,        //暂停状态
        Finished=3,      //已经执行完毕
    }
}
