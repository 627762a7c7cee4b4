/// <summary>
/// Shows or hides a player at Start without running the base Start. It marks the trigger running
/// and toggles the body through PlayerBodyActive. It moves the character to layer 12 when active or
/// 17 otherwise and sets the NotHitBack state counter to 0 or 1 to match. Finally it shows or hides
/// the hand object; the cast requires a PlayerCtrl.
/// </summary>
public class SkillTrigger_DiveInOrOut : SkillTrigger_ActiveSelf
{
    public SkillTrigger_DiveInOrOut(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, bool active, int layer, bool autoFinish = false) : base(index, subSkillBase, condition, active, layer, autoFinish)
    {
        _active = active;
        _layer = layer;
    
    }

    public override void Start()
    {
        _triggerState = SkillTrigger.TriggerState.Running;
        ((_subSkill.Ctrl as PlayerCtrl)).PlayerBodyActive(_active,!_active);
        if(_active==false)
        {
            _subSkill.Ctrl.gameObject.layer=17;
        }
        else
        {
            _subSkill.Ctrl.gameObject.layer = 12;
        }
            if (_active)
        {
            _subSkill.Ctrl.playerStateNum[(int)PlayerStateType.NotHitBack] = 0;
        }
        else
        {
            _subSkill.Ctrl.playerStateNum[(int)PlayerStateType.NotHitBack] = 1;
          
        }
        _subSkill.Ctrl.modelEntity.Hand.gameObject.SetActive(_active);
    }
}
