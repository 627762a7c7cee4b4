/*
 * AI condition that limits summons by passing only while the named skill's summon count is below a
 * maximum.
 */
using UnityEngine;
using AI;
/// <summary>
/// 释放技能条件
/// </summary>
public class ConditionSummonNumLimit : ConditionBase
{
    private int maxNum;
    private string tarSkillID;

    public ConditionSummonNumLimit(string param):base(param)
    {
        // Param is "max|skillId", so "3|1001" gives maxNum 3 and tarSkillID "1001"; fewer than two
        // values logs an error and leaves both unset.
        int[] keyArray = ValueParseTool.ToInts(param,'|');
        if (keyArray.Length < 2)
        {
            Debug.LogError("ai初始化失败：ConditionSummonNumLimit");
            return;
        }
        maxNum = keyArray[0];
        tarSkillID = keyArray[1].ToString();
    }
    override public bool CheckCondition(CharacterBaseCtrl ctrl)
    {
        // The first active skill with that id decides: no SkillMain passes, and otherwise 2
        // summons against a max of 3 passes; no matching skill fails.
        for (int i = 0; i < ctrl.SkillComponent.ActiveSkills.Count; i++)
        {
            if (ctrl.SkillComponent.ActiveSkills[i].RuneskillData.SkillId == tarSkillID)
            {
                if (ctrl.SkillComponent.ActiveSkills[i].SkillMain ==null)
                {
                    return true;
                }    
                else
                {
                    return (ctrl.SkillComponent.ActiveSkills[i].SkillMain as SkillMain_Summon).nowSummonCount < maxNum;
                }            
            }
        }
        return false;
    }
}
