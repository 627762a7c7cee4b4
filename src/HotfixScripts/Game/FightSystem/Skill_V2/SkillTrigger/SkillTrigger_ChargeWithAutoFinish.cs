/// <summary>
/// Charge variant that keeps the effect pinned to the character's TranSurroundFxStay point each
/// frame and replaces the base End. It sets the trigger state to End itself and removes only
/// SpeedUp, leaving ImmuneDeBuff on. It then broadcasts Skill_TriggerCheckEnd with false when
/// _autoFinish is set, or CancelCharge otherwise.
/// </summary>
public class SkillTrigger_Charge_Fire : SkillTrigger_Charge
{
    private bool _autoFinish;

    public SkillTrigger_Charge_Fire(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float distance, bool autoFinish) : base(index, subSkillBase, condition, distance)
    {
        maxDistance = distance;
        _autoFinish = autoFinish;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Action()
    {
        base.Action();
        _subSkill.Fx.transform.position = _subSkill.Ctrl.TranSurroundFxStay.position;
    }

    public override void End()
    {
        _triggerState = SkillTrigger.TriggerState.End;
        SubSkill.Ctrl.BuffManager.RemoveBuffByType(SkillEffectType.SpeedUp);

        if (_autoFinish)
        {
            SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
        }
        else
        {
            SubSkill.Notify.broadcast(MessageName.CancelCharge);
        }
    }
}
