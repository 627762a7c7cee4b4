/*
 * Moves the controller in a straight 0.5-second line back to the sub-skill's InitPos after
 * dropping sprint buffs and playing the attack animations; Action ends it on time.
 */
using UnityEngine;
using DG.Tweening;


public class SkillTrigger_JumpToBegin : SkillTrigger.SkillTriggerBase
{
    private float _jumpTotalTime = 0.5f;
    private float _jumpTime = 0;

    public SkillTrigger_JumpToBegin(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition)
        : base(index, subSkillBase, condition)
    {

    }

    public override void Start()
    {
        base.Start();
        _subSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.Sprint);
        _subSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.SprintAndAddSpeedArea);
        SubSkill.Ctrl.modelEntity.PlayAttack();
        SubSkill.Ctrl.modelEntity.PlaySkill(7);

        _jumpTime = 0;
        Vector3 nextPoint = SubSkill.InitPos;
        // Only x and z come from InitPos, so the controller keeps its current height.
        nextPoint.y = SubSkill.Ctrl.transform.position.y;
        SubSkill.Ctrl.transform.DOJump(nextPoint, 0, 1, _jumpTotalTime).SetEase(Ease.Linear);
    }

    public override void Action()
    {
        base.Action();
        _jumpTime += Time.deltaTime;
        if (_jumpTime >= _jumpTotalTime)
        {
            End();
        }
    }

    public override void End()
    {
        base.End();
        // Detaches Start from notification 117, so later 117 broadcasts do not send the controller
        // back again.
        SubSkill.Notify.release(117, Start);
        SubSkill.Notify.broadcast<bool>(106, false);
    }
}
