/*
 * Charges the character straight ahead. StartMove aims at a point 100 units along the character's
 * forward direction and shortens it to the first raycast hit within maxDistance on a fixed layer
 * mask. It stops any current movement and moves there with End as the completion callback. End
 * removes the ImmuneDeBuff and SpeedUp buffs and broadcasts Skill_TriggerCheckEnd with false.
 * Action ends the trigger early when the character dies.
 */
using UnityEngine;
/// <summary>
/// 鲨鱼攻击
/// </summary>
public class SkillTrigger_ChargeToPlayer : SkillTrigger.SkillTriggerBase
{
    private float animTime;


    private float maxDistance;

    private float interruptTime;


    private bool stopWhenHitPlayer;
    private string stopAniName;

    private Vector3 movePos;
    public SkillTrigger_ChargeToPlayer(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float distance, float interrupt, bool hitplayerstop, string _stopAniName) : base(index, subSkillBase, condition)
    {
        this.maxDistance = distance;
        this.interruptTime = interrupt;
        this.stopWhenHitPlayer = hitplayerstop;
        this.stopAniName = _stopAniName;
    }

    public override void Start()
    {
        base.Start();
        StartMove();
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
        SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.ImmuneDeBuff);
        DebugGame.Log( "end.;......................................................");
        SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.SpeedUp);
        SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
    }

    void StartMove()
    {
        // With no hit the charge runs the full 100 units whatever maxDistance is. A hit beyond 100
        // units, possible when maxDistance exceeds 100, moves the destination out to that hit
        // point.
        movePos = SubSkill.Ctrl.SelfTrans.position + SubSkill.Ctrl.SelfTrans.forward * 100;
        Vector3 currentPos = _subSkill.Ctrl.SelfTrans.position;
        Vector3 moveDirection = (movePos - currentPos).normalized;

        RaycastHit hitInfo;
        if (Physics.Raycast(currentPos, moveDirection, out hitInfo, maxDistance, 99328))
        {
            movePos = hitInfo.point;
        }

        // Stopping first clears any move already in progress before the charge move, whose
        // callback ends this trigger on arrival.
        SubSkill.Ctrl.MoveComponent.Stop();
        SubSkill.Ctrl.MoveComponent.Move(movePos, SubSkill.Ctrl.ppData.ModelRadius, End);
        Debug.Log("_subSkill.Ctrl.ppData.ModelRadius;......................................................" + _subSkill.Ctrl.ppData.ModelRadius);
    }
}
