/*
 * On start, asks the caster to use another skill by broadcasting UseSkill with the configured id,
 * the current skill target and 1. End broadcasts MoveEnd with true.
 */
using SkillTrigger;
using UnityEngine;

/// <summary>
/// 使用技能
/// </summary>
public class SkillTrigger_UseSkill : SkillTriggerBase
{
    private string _skillId;

    public SkillTrigger_UseSkill(int index, SubSkillBase subSkillBase, SkillTriggerConditionBase condition, string skillId) : base(index, subSkillBase, condition)
    {
        _skillId = skillId;
    }

    public override void Start()
    {
        base.Start();
        _subSkill.Ctrl.Notify.broadcast((ushort) NotifyIdDefine.UseSkill, _skillId, _subSkill.SkillTarget, 1);
      
    }

    public override void End()
    {
        base.End();
        SubSkill.Notify.broadcast((ushort)NotifyIdDefine.MoveEnd, true);
    }
}
