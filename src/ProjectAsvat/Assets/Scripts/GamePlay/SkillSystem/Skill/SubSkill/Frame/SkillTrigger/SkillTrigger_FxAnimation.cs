/*
 * Switches the effect's animator between two states whenever notification 129 arrives with a bool:
 * true plays _anim2 and false plays _anim1, each restarted on layer 0.
 */
using UnityEngine;

public class SkillTrigger_FxAnimation : SkillTrigger.SkillTriggerBase
{
    private string _anim1;
    private string _anim2;
    private Animator _animator;
    public SkillTrigger_FxAnimation(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string anim1, string anim2)
        : base(index, subSkillBase, condition)
    {
        _anim1 = anim1;
        _anim2 = anim2;
        // The handler is subscribed in the constructor, but PlayAnim uses the animator found in
        // Start, so Start must run before the first 129 notification.
        _subSkill.Notify.add<bool>(129, PlayAnim);
    }

    public override void Start()
    {
        base.Start();
        _animator = _subSkill.Fx.GetComponent<SkillCollider>().Root.GetComponent<Animator>();
    }

    private void PlayAnim(bool fly)
    {
        if (fly)
        {
            _animator.Play(_anim2, 0, 0);
        }
        else
        {
            _animator.Play(_anim1, 0, 0);
        }
    }
}
