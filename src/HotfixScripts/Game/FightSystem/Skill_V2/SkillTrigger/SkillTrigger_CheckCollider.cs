/*
 * Enables the collider on the sub-skill's effect and initializes its SkillCollider with a
 * ColliderInfo built in the constructor from the caster, trigger type, hit layers, target type and
 * check interval. With a positive _startTime, Start keeps the collider off and a timer turns it on
 * and initializes it after that delay. The _ended flag, set by End, stops that timer from acting
 * late. With _useFrame, Action counts down frames while the collider is on and then disables it,
 * and End disables the collider whenever the effect and collider still exist.
 */
using UnityEngine;

/// <summary>
/// 碰撞体检测
/// </summary>
public class SkillTrigger_CheckCollider : SkillTrigger.SkillTriggerBase
{
    protected SkillCollider.ColliderInfo _colliderInfo;
    protected int _frame = 30;
    protected float _startTime;
    protected bool _useFrame;
    protected Collider _collider;
    private bool _ended;

    public SkillTrigger_CheckCollider(int index, SubSkillBase skillBase,
        SkillTrigger.SkillTriggerConditionBase condition,
        SkillCollider.OnTriggerType triggerType,
        int[] hitLayers,
        SkillTargetEnum targetType = SkillTargetEnum.Enemy,
        float checkInterval = 0.5f,
        float startTime = 0,
        bool useFrame = false) : base(index, skillBase, condition)
    {
        _colliderInfo = new SkillCollider.ColliderInfo(skillBase.Ctrl, triggerType, hitLayers, targetType, checkInterval);
        _startTime = startTime;
        _useFrame = useFrame;
    }

    public override void Start()
    {
        base.Start();
        _ended = false;
        if (SubSkill.Fx == null)
        {
            // With no effect nothing is set up, and Action's null check on _collider keeps the
            // frame countdown idle.
            return;
        }

        _collider = SubSkill.Fx.GetComponent<Collider>();
        SkillCollider skillCollider = SubSkill.Fx.GetComponent<SkillCollider>();

        // Each Start resets the countdown to 15 frames, replacing the field's initial 30.
        _frame = 15;
        _collider.enabled = true;
        if (_startTime > 0f)
        {
            _collider.enabled = false;
            // The delay goes to the timer in milliseconds, e.g. 0.25 s becomes 250.
            TimerSystem.Inst.AddTimer((int)(_startTime * 1000), () =>
            {
                if (_ended)
                {
                    return;
                }
                _collider.enabled = true;
                skillCollider.Init(SubSkill, _colliderInfo);
            }, true);
        }
        else
        {
            skillCollider.Init(SubSkill, _colliderInfo);
        }
    }

    public override void Action()
    {
        base.Action();
        if (_useFrame)
        {
            if (_frame > 0 && _collider != null && _collider.enabled == true)
            {
                _frame--;
                if (_frame <= 0)
                {
                    _collider.enabled = false;
                }
            }
        }
    }

    public override void End()
    {
        base.End();
        _ended = true;
        if (_subSkill.Fx != null)
        {
            if (_collider == null)
            {
                _collider = _subSkill.Fx.GetComponent<Collider>();
            }

            if (_collider != null)
            {
                _collider.enabled = false;
            }
        }
    }
}
