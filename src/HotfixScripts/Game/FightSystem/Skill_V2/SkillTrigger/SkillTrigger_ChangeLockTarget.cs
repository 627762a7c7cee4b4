/*
 * Picks an enemy within 200 units at Start and retargets the sub-skill at it. The direction from
 * caster to target, flattened to the ground plane and combined with the main camera's yaw, becomes
 * the rotation of a new SkillTarget passed to Combine. With no target found it broadcasts
 * Skill_TriggerCheckEnd with false. Unless _ignoreRepeat is set, the target's owner ID is recorded
 * in the caster's SkillTargetDic against the main skill ID, and End removes that entry.
 */
using UnityEngine;

public class SkillTrigger_ChangeSkillTarget : SkillTrigger.SkillTriggerBase
{
    protected bool _ignoreRepeat;
    protected RuneSkillData.SearchEnemyType _searchType;

    protected CharacterBaseCtrl _target;

    public SkillTrigger_ChangeSkillTarget(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, RuneSkillData.SearchEnemyType searchType, bool ignoreRepeat = false) : base(index, subSkillBase, condition)
    {
        _ignoreRepeat = ignoreRepeat;
        _searchType = searchType;
    }

    public override void Start()
    {
        base.Start();
        _target = SkillTools.GetTargetBySeachType(_subSkill.Ctrl, _searchType, SkillTargetEnum.Enemy, false, 200f, false, _ignoreRepeat);

        if (_target == null)
        {
            _subSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
            return;
        }

        Vector3 forward = (_target.SelfTrans.position - _subSkill.Ctrl.SelfTrans.position).normalized;
        forward.y = 0;
        var dir = Quaternion.LookRotation(forward) * Quaternion.Euler(0, Camera.main.transform.eulerAngles.y, 0);

        SkillTarget skillTarget = new SkillTarget(dir.eulerAngles, Vector3.zero, _target.OwnerID, SkillTargetEnum.Enemy);
        _subSkill.Combine(skillTarget);

        if (!_ignoreRepeat)
        {
            // Dictionary.Add throws if this owner ID is already a key.
            _subSkill.Ctrl.SkillComponent.SkillTargetDic.Add(_target.OwnerID, _subSkill.MainSkillId);
        }
    }

    public override void End()
    {
        base.End();
        if (_target != null && _subSkill.Ctrl.SkillComponent.SkillTargetDic.ContainsKey(_target.OwnerID))
        {
            _subSkill.Ctrl.SkillComponent.SkillTargetDic.Remove(_target.OwnerID);
        }
    }
}
