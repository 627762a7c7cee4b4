/*
 * AI condition that hands its "|"-separated cooldowns to the skill component's public CD on the
 * first check, if that CD is not yet initialized, then passes when the CD is ready.
 */
using UnityEngine;
using AI;
/// <summary>
/// 公共CD
/// </summary>
public class ConditionWaitPublicCD : ConditionBase
{
    float[] cdArray = new float[0];
    public ConditionWaitPublicCD(string param)
        : base(param)
    {
        cdArray = ValueParseTool.ToFloats(param,'|');
    }
    override public bool CheckCondition(CharacterBaseCtrl ctrl)
    {
        if (!ctrl.SkillComponent.HasInitPubCD)
            ctrl.SkillComponent.InitPublicCD(cdArray);
        return ctrl.SkillComponent.IsPublicCDReady();
    }
}
