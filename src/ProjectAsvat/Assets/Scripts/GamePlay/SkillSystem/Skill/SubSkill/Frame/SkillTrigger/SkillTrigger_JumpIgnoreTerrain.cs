/*
 * Leaps the controller in an arc to the skill target position. Start stops movement, plays skill
 * animation 1, faces the target and starts a DOTween jump after _delay seconds. When the jump
 * actually begins, Invincible and IgnoreCheckDis buffs are added over RPC. On completion, End
 * plays skill animation 0, removes both buffs by type and schedules a 106 broadcast with false.
 */
using UnityEngine;
using DG.Tweening;


public class SkillTrigger_JumpIgnoreTerrain : SkillTrigger.SkillTriggerBase
{
    private float _delay = 0.5f;
    private float _height = 1f;
    private float _jumpDuration = 0.7f;
    private Vector3 _endPoint;
    private float interruptTime;

    public SkillTrigger_JumpIgnoreTerrain(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float delay, float duration, float jumpHeight)
        : base(index, subSkillBase, condition)
    {
        _delay = delay;
        _height = jumpHeight;
        _jumpDuration = duration;

    }
    public override void Start()
    {
        base.Start();
        _subSkill.Ctrl.MoveComponent.Stop();  
        _subSkill.Ctrl.modelEntity.PlaySkill(1);
        _endPoint = _subSkill.SkillTarget.TargerPos;
        // LookAt aims at the full 3D point, so a higher or lower target tilts the controller.
        _subSkill.Ctrl.SelfTrans.LookAt(_endPoint);
        _subSkill.Ctrl.SelfTrans.DOJump(_endPoint, _height, 1, _jumpDuration)
                .SetEase(Ease.Linear)
                .SetDelay(_delay)
                .OnStart(() =>
                {
                    SkillEffect InvincibleEffect = new SkillEffect
                    {
                        skillId = _subSkill.Ctrl.OwnerID + "_" + (int)SkillEffectType.Invincible,
                        buffTarget = SkillEffect.BuffTargetType.Atker,
                        effectType = SkillEffectType.Invincible,
                        effectInterval = -1f,
                        effectTime = -1f,
                        buffProbability = 100f,
                        FxName = string.Empty,
                        SuperpositionMax = 1
                    };

                    SkillEffect IgnoreCheckDisEffect = new SkillEffect
                    {
                        skillId = _subSkill.Ctrl.OwnerID + "_" + (int)SkillEffectType.IgnoreCheckDis,
                        buffTarget = SkillEffect.BuffTargetType.Atker,
                        effectType = SkillEffectType.IgnoreCheckDis,
                        effectInterval = -1f,
                        effectTime = -1f,
                        buffProbability = 100f,
                        FxName = string.Empty,
                        SuperpositionMax = 1,
                    };
                    _subSkill.Ctrl.RPC_BuffAdd(_subSkill.Ctrl.OwnerID + "_" + (int)InvincibleEffect.effectType, InvincibleEffect);
                    _subSkill.Ctrl.RPC_BuffAdd(_subSkill.Ctrl.OwnerID + "_" + (int)IgnoreCheckDisEffect.effectType, IgnoreCheckDisEffect);
                })
                .OnComplete(End);
    }

    public override void End()
    {
        base.End();
        _subSkill.Ctrl.modelEntity.PlaySkill(0);
        _subSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.Invincible);
        _subSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.IgnoreCheckDis);
        // interruptTime keeps its default of 0 in this class, so the timer is scheduled with 0 ms.
        TimerSystem.Inst.AddModeTimer((int)(interruptTime * 1000), () =>
        {
            SubSkill.Notify.broadcast<bool>(106, false);
        }, true);
    }
}
