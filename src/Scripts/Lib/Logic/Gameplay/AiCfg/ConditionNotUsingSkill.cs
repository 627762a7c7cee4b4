/*
 * AI condition that passes only when no non-passive skill is in the controller's running list; an
 * empty list passes.
 */
using UnityEngine;
using AI;
/// <summary>
/// 释放技能条件
/// </summary>
public class ConditionNotUsingSkill : ConditionBase
{
    public ConditionNotUsingSkill(string param):base(param)
    {
        
    }
    override public bool CheckCondition(CharacterBaseCtrl ctrl)
    {
        bool isActiveSkillUsing = true;
        // Any active running skill clears the flag, so passive skills alone still let the
        // condition pass.
        for (int i = 0; i < ctrl.SkillComponent.RunningList.Count; i++)
        {
            SubSkillBase skill = ctrl.SkillComponent.RunningList[i];
            if (!skill.IsPassiveSkill)
            {               
                isActiveSkillUsing = false;
            }
        }
        //有正在使用的技能时整个条件就不通过
        return isActiveSkillUsing;
    }
}
