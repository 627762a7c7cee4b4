/*
 * Kills its own character once the local player comes within a check radius on the ground plane.
 * Action ends the trigger if the character is dead. It skips the check outside the MissionStart
 * mode state, under the IgnoreCheckDis buff, while the model is inactive, or while off the ground.
 * CheckDis then tests the distance every _checkInterval seconds and applies a very large OnDamage
 * to the owner. End broadcasts Skill_TriggerCheckEnd with false.
 */
using UnityEngine;

/// <summary>
/// 自己爆炸
/// </summary>
public class SkillTrigger_BombSelf : SkillTrigger.SkillTriggerBase
{
    protected float _checkDis;
    protected float _checkInterval;

    protected float _time;

    protected bool _update;

    public SkillTrigger_BombSelf(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float dis, float checkInterval, bool update = true) : base(index, subSkillBase, condition)
    {
        _checkDis = dis;
        _checkInterval = checkInterval;
        _update = update;
    }

    public override void Start()
    {
        base.Start();

    }

    public override void Action()
    {
        base.Action();

        if (_update)
        {
            // With _update set, the constructor's distance is replaced every frame by model radius
            // plus one, e.g. radius 1.5 gives 2.5.
            _checkDis = _subSkill.Ctrl.ppData.ModelRadius + 1;
        }

        if (_subSkill.Ctrl.HasDead)
        {
            End();
            return;
        }
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart || _subSkill.Ctrl.BuffManager.HaveBuff(SkillEffectType.IgnoreCheckDis))
        {
            return;
        }
        if (!_subSkill.Ctrl.modelEntity.IsActive || !_subSkill.Ctrl.IsGround)
        {
            return;
        }
        CheckDis();
    }

    protected void CheckDis()
    {
        _time += Time.deltaTime;
        if (_time >= _checkInterval)
        {
            // Subtracting keeps the leftover time, so the checks don't drift with frame length.
            _time -= _checkInterval;

            if (_subSkill.Ctrl != null && !_subSkill.Ctrl.HasDead && SkillTools.XZSqrMagnitude(_subSkill.Ctrl.SelfTrans.position, PlayerCtrl.LocalPlayerInstance.SelfTrans.position) < Mathf.Pow(_checkDis, 2))
            {
                _subSkill.Ctrl.OnDamage(999999999, "", null, 0, null, 0);
            }
        }
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
    }
}
