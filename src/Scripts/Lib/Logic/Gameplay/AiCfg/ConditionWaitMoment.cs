/*
 * AI condition that fails while its parsed wait time counts down by deltaTime per check, then
 * passes for good, as nothing resets it.
 */
using UnityEngine;
using AI;
/// <summary>
/// 等待瞬间
/// </summary>
public class ConditionWaitMoment : ConditionBase
{
    float waitTm = 0;
    public ConditionWaitMoment(string param)
        : base(param)
    {
        waitTm = ValueParseTool.ToFloat(param);
    }
    override public bool CheckCondition(CharacterBaseCtrl ctrl)
    {
        if (waitTm > 0)
        {
            waitTm -= Time.deltaTime;
            return false;
        }
        return true;
    }
}
