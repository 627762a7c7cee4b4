/*
 * Creates and places the projectile effect for a weapon sub-skill. If the sub-skill already holds
 * an effect, that one is reused. Otherwise an effect is taken from the effect pool, with its name
 * taken from rune skill data when there is any. The new effect is positioned, scaled, rotated to
 * the skill target's start angle and activated. Whichever path runs, the effect is then broadcast
 * as created, and the local player's camera gets the fire shake.
 */
using SkillTrigger;
using UnityEngine;

public class SkillTrigger_PlayWponFx : SkillTrigger_PlayFx
{
    public SkillTrigger_PlayWponFx(int index, SubSkillBase skillBase, SkillTriggerConditionBase condition, string fxName, string fxOffset, bool isAddToTarget, float lifeTime, float fxScale = 1, float delayShowTime = 0, bool relativeOffset = true) : base(index, skillBase, condition, fxName, fxOffset, isAddToTarget, lifeTime, fxScale, delayShowTime, relativeOffset)
    {
    }

    protected override void CreateFx(Vector3 initPos)
    {
        // The sub-skill's own effect wins. The pooled path below runs only when it is null, and
        // the result is stored in _fx for the base class.
        _fx = _subSkill.Fx;
        if (_fx == null)
        {
            var idse = ParseSkillTxt.Instance.GetRuneSkillData(_subSkill.SkillTarget.SkillId);
            // When rune data exists, its projectile name replaces the configured effect name
            // before the pool lookup.
            if (idse != null)
                this._fxName = idse.RuneFxData.Projectile;
            this._fx = GamePool.instance.GetGO(this._fxName, false, GamePool.PoolType.Effect);
            if (this._fx != null)
            {
                // The first child's rotation is reset only when rune data exists and its skill id
                // is six characters or shorter.
                if (idse != null && idse.SkillId.Length <= 6)
                    _fx.transform.GetChild(0).localRotation = Quaternion.Euler(-270, -90, -90);
                if (this._isAddToTarget)
                {
                    // Parenting under the gun's FxParent makes the effect start from the gun. A
                    // 100 ms mode timer then detaches it so it no longer follows the gun.
                    this._fx.transform.SetParent((this._subSkill.SkillTarget as SkillTarget_Gun).FxParent, false);
                    _fx.transform.position = initPos;
                    TimerSystem.Inst.AddModeTimer(100, new Callback(delegate { this._fx.transform.SetParent(null); }), true);
                }
                else
                    this._fx.transform.SetParent(null);
                this._fx.transform.position = initPos;
                // Two scales multiply, and a sub-skill scale of zero or less counts as 1. For
                // example, _fxScale 2 with sub-skill FxScale 0 gives 2, and with FxScale 1.5 gives
                // 3.
                this._fx.transform.localScale = Vector3.one * this._fxScale * (this._subSkill.FxScale > 0 ? this._subSkill.FxScale : 1);
                var scale = _fx.GetComponent<FxScaleChange>();
                if (scale != null)
                    scale.SetConfig(this._fxScale);
                // A zero StartEuler means no start angle, so only the local rotation is cleared.
                if (this.SubSkill.SkillTarget.StartEuler == Vector3.zero)
                    this._fx.transform.localRotation = Quaternion.identity;
                else
                    this._fx.transform.rotation = Quaternion.Euler(this.SubSkill.SkillTarget.StartEuler);
                this._fx.SetActive(true);
                if (_fx.GetComponent<SkillCollider>() != null)
                {
                    var root = _fx.GetComponent<SkillCollider>().Root;
                    if (root != null)
                        root.SetActive(true);
                }
            }
        }
        // This runs for both the reused and the pooled path, so listeners receive whatever _fx
        // holds at this point.
        SubSkill.Notify.broadcast((ushort) NotifyIdDefine.FxCreated, _fx);
        if (_subSkill.Ctrl == PlayerCtrl.LocalPlayerInstance)
            GameCamera.instance.AtkShake(_subSkill.MainSkillId, GameCamera.SkillShakeType.Fire);
    }
}
