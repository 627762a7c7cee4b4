/*
 * Finds characters near the caster at a fixed interval and reports each as a collider hit. Action
 * ends the trigger if the caster is dead. It skips checks outside the MissionStart state, under
 * the IgnoreCheckDis buff, or while the model is inactive or off the ground. CheckDis queries
 * SkillTools.GetSkillTargets around the TranBone position within _checkDis and broadcasts
 * Skill_Rotate_Collider with each target's collider, position and Enter. That message is the one
 * the rotating sword trigger listens to. End broadcasts Skill_TriggerCheckEnd with false.
 */
using UnityEngine;

/// <summary>
/// 玩家距离检测
/// </summary>
public class SkillTrigger_CheckDistance : SkillTrigger.SkillTriggerBase
{
    protected float _checkDis;
    protected float _checkInterval;

    protected float _time;

    protected CharacterBaseCtrl[] _targets;

    protected bool _update;
    
    public SkillTrigger_CheckDistance(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float dis, float checkInterval = 0.1f, bool update = true) : base(index, subSkillBase, condition)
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
            // The radius is rebuilt every frame as model radius plus one, so a radius changed by
            // growth effects is picked up.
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
        _time += UnityEngine.Time.deltaTime;
        if (_time >= _checkInterval)
        {
            // Keeps the remainder, e.g. interval 0.1 with _time at 0.13 leaves 0.03 toward the
            // next check.
            _time -= _checkInterval;

            _targets = SkillTools.GetSkillTargets(_subSkill.Ctrl, _subSkill.Ctrl.TranBone.transform.position, _subSkill.SkillTarget.TargetType, _checkDis);
            if (_targets != null && _targets.Length > 0)
            {
                for (int i = 0, len = _targets.Length; i < len; i++)
                {
                    // Null entries in the result are skipped rather than reported.
                    if (_targets[i] != null)
                    {
                        SubSkill.Notify.broadcast(MessageName.Skill_Rotate_Collider, _targets[i].GetComponent<Collider>(), _targets[i].transform.position, SkillCollider.OnTriggerType.Enter);
                    }
                }
            }
        }
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
    }
}
