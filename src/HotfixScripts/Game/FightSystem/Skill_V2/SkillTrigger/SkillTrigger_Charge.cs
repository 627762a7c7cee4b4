/*
 * Charges the character toward the sub-skill's target position. Start casts a ray toward it for up
 * to maxDistance against a fixed layer mask and stops at the hit point if there is one. It then
 * restarts the move component with End as the arrival callback. End strips the SpeedUp and
 * ImmuneDeBuff buffs and broadcasts Skill_TriggerCheckEnd with false; Action ends early if the
 * character dies.
 */
using UnityEngine;

/// <summary>
/// 戴尔野猪--冲锋
/// </summary>
public class SkillTrigger_Charge : SkillTrigger.SkillTriggerBase
{
    protected float maxDistance;


    protected UnityEngine.Vector3 movePos;
    public SkillTrigger_Charge(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float distance) : base(index, subSkillBase, condition)
    {
        this.maxDistance = distance;
    }

    public override void Start()
    {
        base.Start();

        movePos = _subSkill.SkillTarget.TargerPos;

        Vector3 currentPos = _subSkill.Ctrl.transform.position;
        Vector3 moveDirection = (movePos - currentPos).normalized;

        RaycastHit hitInfo;
        // Without a hit the destination stays the target position itself, which may lie farther
        // away than maxDistance.
        if (Physics.Raycast(currentPos, moveDirection, out hitInfo, maxDistance, 99328))
        {
            movePos = hitInfo.point;
        }

        SubSkill.Ctrl.MoveComponent.Stop();
        SubSkill.Ctrl.MoveComponent.Move(movePos, SubSkill.Ctrl.ppData.ModelRadius, End);
    }

    public override void Action()
    {
        base.Action();
        if (_subSkill.Ctrl.HasDead)
        {
            End();
            return;
        }
    }

    public override void End()
    {
        base.End();
        SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.SpeedUp);
        SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.ImmuneDeBuff);
        SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
    }
}
