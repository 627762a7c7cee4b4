/*
 * One skill on a character. Init stores the controller and loads the skill's RuneSkillData. GoToCD
 * stores an absolute end time that IsInCD compares with Time.time, so a skill that was never put
 * into cooldown reads as ready. OnUpdate and Clear pass on to the current SkillMain when one
 * exists.
 */
using SkillTrigger;
using UnityEngine;

//角色身上的一个技能：数据、冷却与主技能
public abstract class SkillEntityBase
{
    protected CharacterBaseCtrl _ctrl;
    protected float _cdEndTime;

    public RuneSkillData RuneskillData { get; protected set; }

    public SkillMain SkillMain { get; protected set; }

    public virtual void Init(CharacterBaseCtrl ctrl, string skillId)
    {
        _ctrl = ctrl;
        RuneskillData = ParseSkillTxt.Instance.GetRuneSkillData(skillId);
    }

    public abstract void UseSkill(string atkerId, SkillTarget skillTarget);

    //进入冷却；技能冷却加成会缩短时间
    public void GoToCD(bool ignoreAddition)
    {
        float cd = RuneskillData.CD;
        if (!ignoreAddition)
        {
            // E.g. CD 10 with SkillCd 0.3 gives 7 seconds; a SkillCd of 1 or more gives 0.
            cd *= Mathf.Max(0, 1 - _ctrl.TotalAddition.Add.SkillCd);
        }
        _cdEndTime = Time.time + cd;
    }

    public bool IsInCD()
    {
        return Time.time < _cdEndTime;
    }

    public virtual void OnUpdate()
    {
        if (SkillMain != null)
        {
            SkillMain.OnUpdate();
        }
    }

    public virtual void Clear()
    {
        if (SkillMain != null)
        {
            SkillMain.Clear();
        }
    }
}
