/*
 * Dashes the caster toward the skill target while spinning it, then tears the skill down. Start
 * picks the destination and hands it to MoveComponent with End as the arrival callback. Action
 * turns the model each update until arrival or death. End restores rotation control, strips the
 * speed and debuff-immunity buffs, shuts down the main skill and broadcasts the attack interrupt.
 */
using System;
using UnityEngine;

public class SkillTrigger_MoveAndRotate : SkillTrigger.SkillTriggerBase
{
    private float animTime;
    private float maxDistance;
    private float interruptTime;

    private Vector3 movePos;
    private Vector3 lastEuler;
    public SkillTrigger_MoveAndRotate(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float delay,float distance,float interrupt) :
        base(index, subSkillBase, condition)
    {
        maxDistance = distance;
        animTime = delay;
        interruptTime = interrupt;
    }

    public override void Start()
    {
        base.Start();
        movePos = _subSkill.SkillTarget.TargerPos;
        var startPos = _subSkill.Ctrl.transform.position;
        var dir = (movePos - startPos).normalized;
        RaycastHit hit;
        // The ray length limits only the obstacle check. With no hit inside maxDistance the caster
        // still moves to the full target position; with a hit it stops at the hit point.
        if (Physics.Raycast(startPos, dir, out hit, maxDistance, 99328))
        {
            movePos = hit.point;
        }

        _subSkill.Ctrl.MoveComponent.Stop();
        // Set before the move starts and cleared again in End, so it stays set for the whole dash.
        _subSkill.Ctrl.LockRotateWhenMove = true;
        // End runs when the move finishes, and Action also calls it if the caster dies first.
        _subSkill.Ctrl.MoveComponent.Move(movePos, _subSkill.Ctrl.ppData.ModelRadius, new Callback(End));
        lastEuler = _subSkill.Ctrl.SelfTrans.rotation.eulerAngles;
    }

    public override void Action()
    {
        base.Action();
        if(_subSkill.Ctrl.HasDead)
        {
            End();
            return;
        }
        // Adds 20 degrees of yaw per call, so the spin rate follows the call rate; 50 calls a
        // second give 1000 degrees a second.
        lastEuler += new Vector3(0, 20, 0);
        _subSkill.Ctrl.SelfTrans.rotation = Quaternion.Euler(lastEuler);
    }

    public override void End()
    {
        base.End();
        _subSkill.Ctrl.modelEntity.Animator.CrossFade("walk", 0.05f);
        _subSkill.Ctrl.LockRotateWhenMove = false;
        SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.SpeedUp);
        SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.ImmuneDeBuff);
        var skillitem = _subSkill.Ctrl.SkillComponent.GetSkillItemBySkillId(_subSkill.MainSkillId);
        if (skillitem != null && skillitem.SkillMain != null)
            skillitem.SkillMain.ShutDown();
        SubSkill.Notify.broadcast<bool>(BEnum.GameEvent.CommonAttackInterrupt, false);
    }
}
