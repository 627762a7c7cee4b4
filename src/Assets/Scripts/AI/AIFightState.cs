/*
 * AI combat states, numbered 0 to 2: Normal, BeAttack, Dead.
 */
#region AI战力状态模块 
namespace AI
{
    public enum AIFightState
    {
        Normal=0,
        BeAttack=1,
        Dead=2,
    }
}
#endregion
