/*
 * Spawns the SkillTrigger_PlayFx effect at the character named by SkillTarget.TargetId instead of
 * the caster. It keeps the base class's delay timer, CreateFx setup and End cleanup.
 */
using DG.Tweening;
using static TimerSystem;
using UnityEngine;

public class SkillTrigger_PlayFxAtTargetIdPos : SkillTrigger_PlayFx
{
    public SkillTrigger_PlayFxAtTargetIdPos(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, string fxOffset, bool isAddToTarget, float lifeTime, float fxScale, float delayShowTime, bool relativeOffset = true) : base(index, skillBase, condition, fxName, fxOffset, isAddToTarget, lifeTime, fxScale, delayShowTime, relativeOffset)
    { }

    public override void Start()
    {
        // Start replaces the base version and only marks the trigger running. With no matching
        // character, End runs before any effect or timer exists.
        this._triggerState = SkillTrigger.TriggerState.Running;
        CharacterBaseCtrl cbc = RoomDataManager.instance.GetPlayerCtrl(this._subSkill.SkillTarget.TargetId);

        if (cbc == null)
        {
            this.End();
            return;
        }

        Vector3 initPos = this._relativeOffset ? cbc.SelfTrans.TransformPoint(this._fxOffset) : cbc.SelfTrans.position + this._fxOffset;

        if (_delayShowTime > 0)
        {
            _timer = Inst.AddModeTimer((int)(_delayShowTime * 1000), delegate ()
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
