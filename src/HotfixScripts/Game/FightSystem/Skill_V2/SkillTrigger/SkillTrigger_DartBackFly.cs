/*
 * Flies a thrown effect back toward its owner. Start looks up the owner's player controller, wraps
 * it in a FlyAction_Follow initialized with the stored FlyParam, and flattens the effect's
 * rotation to yaw only. Action advances the flight each frame. It broadcasts Skill_TriggerCheckEnd
 * with false once the squared ground distance to the caster is below 2, about 1.41 units. The
 * Skill_DartBack message, subscribed in the constructor and released in End, resets the flight.
 */
using UnityEngine;
using DG.Tweening;
public class SkillTrigger_DartBackFly : SkillTrigger.SkillTriggerBase
{
    protected FlyActionBase _flyAction;
    protected FlyAction.FlyParam _flyParam;

    public FlyAction.FlyParam FlyParam
    {
        get
        {
            return _flyParam;
        }
    }

    public SkillTrigger_DartBackFly(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, FlyAction.FlyParam param) : base(index, subSkillBase, condition)
    {
        _flyParam = param;

        SubSkill.Notify.add(MessageName.Skill_DartBack, RefreshFlyDis);
    }

    public override void Start()
    {
        base.Start();

        CharacterBaseCtrl angle = RoomDataManager.instance.GetPlayerCtrl(SubSkill.Ctrl.OwnerID);
        _flyAction = new FlyAction_Follow(angle);
        _flyAction.Init(_flyParam);

        SubSkill.Fx.transform.rotation = UnityEngine.Quaternion.Euler(0f, SubSkill.Fx.transform.eulerAngles.y, 0f);
    }

    public override void Action()
    {
        base.Action();
        _flyAction.FlyUpdate(SubSkill.Fx);
        if (SkillTools.XZSqrMagnitude(SubSkill.Ctrl.transform.position, SubSkill.Fx.transform.position) < 2f)
        {
            SubSkill.Notify.broadcast(MessageName.Skill_TriggerCheckEnd, false);
        }
    }

    public override void End()
    {
        base.End();

        SubSkill.Notify.release(MessageName.Skill_DartBack, RefreshFlyDis);
    }

    void RefreshFlyDis()
    {
        _flyAction.Reset();
    }
}
