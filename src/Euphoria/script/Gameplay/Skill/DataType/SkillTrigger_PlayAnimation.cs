/*
 * Plays a named animator state on the caster's model from its first frame on layer 0 and finishes
 * within the same Action call.
 */
using UnityEngine;

/// <summary>
/// 播放动画
/// </summary>
public class SkillTrigger_PlayAnimation : SkillTrigger.SkillTriggerBase
{
    private string _animStr;
    public SkillTrigger_PlayAnimation(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string animName) : base(index, skillBase, condition)
    {
        _animStr = animName;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Action()
    {
        base.Action();
        SubSkill.Ctrl.modelEntity.Animator.Play(_animStr, 0, 0);
        // End follows immediately, which makes this a one-shot trigger.
        End();
    }

    public override SkillTrigger.TriggerState OnUpdate()
    {
        return base.OnUpdate();
    }
}
