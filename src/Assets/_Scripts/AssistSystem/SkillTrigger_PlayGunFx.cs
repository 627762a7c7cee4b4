/*
 * Replaces SkillTrigger_PlayFx's effect creation for gun skills. An effect marked addToTarget
 * starts under the gun target's FxParent and is detached into world space by a mode timer. The
 * rest of the setup, the SKILL_ADD_FX broadcast and the local player's camera shake match the base
 * CreateFx.
 */
using static TimerSystem;
using UnityEngine;

public class SkillTrigger_PlayGunFx : SkillTrigger_PlayFx
{
    public SkillTrigger_PlayGunFx(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, string fxOffset, bool isAddToTarget, float lifeTime, float fxScale, float delayShowTime = 0, bool relativeOffset = true) : base(index, skillBase, condition, fxName, fxOffset, isAddToTarget, lifeTime, fxScale, delayShowTime, relativeOffset)
    { }

    protected override void CreateFx(Vector3 initPos)
    {
        // An Fx the sub-skill already owns is reused without any of the setup below.
        _fx = this._subSkill.Fx;
        if (_fx == null)
        {
            _fx = GamePool.instance.GetGO(_fxName, false, GamePool.PoolType.Effect);

            if (_fx != null)
            {

                if (_isAddToTarget == true)
                {
                    // With addToTarget, SkillTarget must be a SkillTarget_Gun, because the result
                    // of the as-cast is used without a null check.
                    var gunTarget = SubSkill.SkillTarget as SkillTarget_Gun;
                    _fx.transform.SetParent(gunTarget.FxParent, false);
                    _fx.transform.position = initPos;
                    // After a delay of 100 the effect is unparented and keeps the world position
                    // the gun carried it to, so it does not follow later gun movement.
                    TimerSystem.Inst.AddModeTimer(100, delegate ()
                    {

                        _fx.transform.SetParent(null);
                    });
                }
                else
                {
                    _fx.transform.SetParent(null);
                }
                _fx.transform.position = initPos;
                // Scale follows the base rule: the trigger scale times a positive sub-skill scale,
                // or times 1 otherwise.
                _fx.transform.localScale = Vector3.one * _fxScale * (_subSkill.FxScale > 0 ? _subSkill.FxScale : 1);

                FxScaleChange fsc = _fx.GetComponent<FxScaleChange>();
                if (fsc != null)
                {
                    fsc.SetConfig(_fxScale);
                }

                if (SubSkill.SkillTarget.StartEuler == Vector3.zero)
                {
                    _fx.transform.localRotation = Quaternion.identity;
                }
                else
                {
                    _fx.transform.rotation = Quaternion.Euler(SubSkill.SkillTarget.StartEuler);
                }
                _fx.SetActive(true);

                if (_fx.GetComponent<SkillCollider>() != null)
                {
                    GameObject skillRoot = _fx.GetComponent<SkillCollider>().Root;
                    if (skillRoot != null)
                        skillRoot.SetActive(true);
                }
            }
        }

        SubSkill.Notify.broadcast((ushort)NoticeID.SKILL_ADD_FX, _fx);
        if (_subSkill.Ctrl == PlayerCtrl.LocalPlayerInstance)
        {
            GameCamera.instance.AtkShake(_subSkill.MainSkillId, GameCamera.SkillShakeType.Fire);
        }
    }
}
