/*
 * Moves the controller in a straight 0.7-second line to the skill target's StartPos, as adjusted
 * by SkillTools.GetFlashPoint. Action counts the time and calls End, which broadcasts 106 with
 * false.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_JumpToPosition : SkillTrigger.SkillTriggerBase
{
    private float _jumpTotalTime = 0.7f;
    private float _jumpTime = 0;
    private Vector3 _endPoint;

    public SkillTrigger_JumpToPosition(
        int index,
        SubSkillBase subSkillBase,
        SkillTrigger.SkillTriggerConditionBase condition)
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

        _endPoint = _subSkill.SkillTarget.StartPos;
        // StartPos is not used as is: GetFlashPoint is given the current position as origin, and
        // its result becomes the actual destination.
        _endPoint = SkillTools.GetFlashPoint(_subSkill.Ctrl.transform.position, _endPoint);
        _jumpTime = 0;
        SubSkill.Ctrl.transform.DOJump(_endPoint, 0, 1, _jumpTotalTime).SetEase(Ease.Linear);
    }

    public override void Action()
    {
        base.Action();
        _jumpTime += Time.deltaTime;
        // The trigger ends by elapsed frame time, not by the tween's own completion.
        if(_jumpTime >= _jumpTotalTime)
        {
            End();
        }
    }

    public override void End()
    {
        base.End();
        SubSkill.Notify.broadcast<bool>(106, false);
    }
}
