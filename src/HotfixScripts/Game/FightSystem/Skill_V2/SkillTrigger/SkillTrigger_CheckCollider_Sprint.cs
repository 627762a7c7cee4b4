/// <summary>
/// 碰撞体检测
/// </summary>
public class SkillTrigger_CheckCollider_Sprint : SkillTrigger_CheckCollider
{
    private SkillCollider_Sprint _sprintItem;
    private bool _result;

    public SkillTrigger_CheckCollider_Sprint(int index, SubSkillBase skillBase,
        SkillTrigger.SkillTriggerConditionBase condition,
        SkillCollider.OnTriggerType triggerType,
        int[] hitLayers,
        SkillTargetEnum targetType,
        float checkInterval,
        float startTime,
        bool useFrame) : base(index, skillBase, condition, triggerType, hitLayers, targetType, checkInterval, startTime, useFrame)
    {
    }

    public override void Start()
    {
        base.Start();
        // Looked up once per Start; without an effect or this component, Action stops after the
        // base frame logic.
        _sprintItem = _subSkill.Fx != null ? _subSkill.Fx.GetComponent<SkillCollider_Sprint>() : null;
    }

    public override void Action()
    {
        base.Action();
        if (_sprintItem == null)
        {
            return;
        }
        // Passes whether the character's Pickup state counter is above zero. Each frame OnUpdate
        // returns false, Skill_TriggerCheckEnd is broadcast with true.
        _result = _sprintItem.OnUpdate(_subSkill.Ctrl.playerStateNum[(int)PlayerStateType.Pickup] > 0);
        if (!_result)
        {
            SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, true);
        }
    }
}
