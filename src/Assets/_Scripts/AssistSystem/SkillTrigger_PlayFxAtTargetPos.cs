/*
 * Spawns the SkillTrigger_PlayFx effect at the skill target's TargerPos, keeping the base delay
 * and cleanup.
 */
using UnityEngine;

public class SkillTrigger_PlayFxAtTargetPos : SkillTrigger_PlayFx
{
    public SkillTrigger_PlayFxAtTargetPos(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, string fxOffset, bool isAddToTarget, float lifeTime, float fxScale, float delayShowTime = 0, bool relativeOffset = true) : base(index, skillBase, condition, fxName, fxOffset, isAddToTarget, lifeTime, fxScale, delayShowTime, relativeOffset)
    {
        // The offset is always added in world axes, whatever relativeOffset was passed.
        this._relativeOffset = false;
    }

    public override void Start()
    {
        this._triggerState = SkillTrigger.TriggerState.Running;
        // Start replaces the base version, so StartPos and the caster's anchor are not used here.
        Vector3 initPos = this._subSkill.SkillTarget.TargerPos + this._fxOffset;

        if (_delayShowTime > 0)
        {
            _timer = TimerSystem.Inst.AddModeTimer((int)(_delayShowTime * 1000), delegate ()
            {
                CreateFx(initPos);
            });
        }
        else
        {
            CreateFx(initPos);
        }
    }
}
