/*
 * Picks a target with the skill's configured search type, stores that choice in the sub-skill, and
 * spawns the SkillTrigger_PlayFx effect there.
 */
using static TimerSystem;
using UnityEngine;

public class SkillTrigger_PlayFxBySearchType : SkillTrigger_PlayFx
{
    protected bool _ignoreRepeat;

    public SkillTrigger_PlayFxBySearchType(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, string fxOffset, bool isAddToTarget, float lifeTime, float fxScale, float delayShowTime = 0, bool relativeOffset = true, bool ignoreRepeat = false) : base(index, skillBase, condition, fxName, fxOffset, isAddToTarget, lifeTime, fxScale, delayShowTime, relativeOffset)
    {
        this._ignoreRepeat = ignoreRepeat;
    }

    public override void Start()
    {
        this._triggerState = SkillTrigger.TriggerState.Running;
        // The rune data for the main skill supplies the search type and target kind. The search
        // also receives the robot flag, the fixed value 200 and ignoreRepeat.
        RuneSkillData rsd = SkillTrigger.ParseSkillTxt.Instance.AddRuneSkillData(_subSkill.MainSkillId);
        CharacterBaseCtrl cbc = SkillTools.GetTargetBySeachType(_subSkill.Ctrl, rsd.SearchType, (SkillTargetEnum)rsd.RuneFxData.SkillTarget, _subSkill.Ctrl.isRobot, 200, false, _ignoreRepeat);
        if (cbc == null)
        {
            End();
            return;
        }

        // Writing TargetId and InitPos lets other triggers of the same sub-skill that read them
        // reuse this choice, such as SkillTrigger_PlayFxAtTargetIdPos or
        // SkillTrigger_PlayFxAtInitPos.
        _subSkill.SkillTarget.TargetId = cbc.OwnerID;
        Vector3 initPos = this._relativeOffset ? cbc.SelfTrans.TransformPoint(this._fxOffset) : cbc.SelfTrans.position + this._fxOffset;
        _subSkill.InitPos = initPos;
        if (_delayShowTime > 0)
        {
            _timer = Inst.AddModeTimer((int)(_delayShowTime * 1000), delegate ()
            {
                this.CreateFx(initPos);
            });
        }
        else
        {
            this.CreateFx(initPos);
        }
    }
}
