/*
 * Places one pooled visual effect for a sub-skill and runs it through the trigger lifecycle. Start
 * picks a spawn point, either the skill target's StartPos or the controller's TranFx anchor plus
 * the offset, and then calls CreateFx at once or from a mode timer after the delay. CreateFx
 * reuses the sub-skill's existing Fx when one is set; otherwise it pulls one from GamePool,
 * positions, scales and rotates it, and broadcasts SKILL_ADD_FX. Action counts the lifetime down,
 * and End recycles only effects this trigger took from the pool and cancels a pending delay timer.
 */
using UnityEngine;
using DG.Tweening;
using static TimerSystem;

public class SkillTrigger_PlayFx : SkillTrigger.SkillTriggerBase
{
    protected string _fxName;
    protected Vector3 _fxOffset;
    protected bool _isAddToTarget;
    protected float _lifeTime;
    protected bool _isLifeTime;
    protected float _fxScale;
    protected bool _isCircle;
    protected GameObject _fx;
    protected float _delayShowTime;
    protected TimerBase _timer;
    protected bool _relativeOffset;

    public SkillTrigger_PlayFx(int index, SubSkillBase skillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, string fxOffset, bool isAddToTarget = false, float lifeTime = 0, float fxScale = 1, float delayShowTime = 0, bool relativeOffset = true)
        : base(index, skillBase, condition)
    {
        this._fxName = fxName;
        // The offset arrives as text and is split on '|' into a Vector3.
        this._fxOffset = ValueParseTool.ToVector(fxOffset, '|');
        this._isAddToTarget = isAddToTarget;
        this._lifeTime = lifeTime;
        // A lifeTime of zero or less disables the countdown in Action.
        this._isLifeTime = _lifeTime > 0;
        this._fxScale = fxScale;
        this._delayShowTime = delayShowTime;
        this._relativeOffset = relativeOffset;
    }

    public override void Start()
    {
        base.Start();

        Vector3 initPos = Vector3.zero;
        // A zero StartPos counts as unset, and only then does the offset apply, measured from the
        // TranFx anchor.
        if (SubSkill.SkillTarget.StartPos == Vector3.zero)
        {
            if (_relativeOffset)
            {
                // TransformPoint applies the anchor's rotation and scale. An offset of (0,0,2) on
                // an anchor facing world +X lands 2 units along +X, whereas the absolute branch
                // adds (0,0,2) in world axes.
                initPos = _subSkill.Ctrl.TranFx.TransformPoint(_fxOffset);
            }
            else
            {
                initPos = _subSkill.Ctrl.TranFx.position + _fxOffset;
            }
        }
        else
        {
            initPos = SubSkill.SkillTarget.StartPos;
        }

        if (_delayShowTime > 0)
        {
            // The delay is multiplied by 1000 and truncated, so 0.25 becomes 250. initPos is
            // captured now, so a delayed effect appears where the anchor was at Start.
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

    protected virtual void CreateFx(Vector3 initPos)
    {
        // An Fx the sub-skill already owns is reused as is, with none of the setup below. End uses
        // the same test to decide whether to recycle.
        _fx = this._subSkill.Fx;
        if (_fx == null)
        {
            _fx = GamePool.instance.GetGO(_fxName, false, GamePool.PoolType.Effect);

            if (_fx != null)
            {
                if (_isAddToTarget == true)
                {
                    _fx.transform.SetParent(_subSkill.Ctrl.TranSurroundFxStay, false);
                    _fx.transform.position = initPos;
                }
                else
                {
                    _fx.transform.SetParent(null);
                }
                _fx.transform.position = initPos;
                // Scale is the trigger scale times the sub-skill scale, with a non-positive
                // sub-skill scale treated as 1. For example, 1.5 and 2 give 3, while 1.5 and 0
                // give 1.5.
                _fx.transform.localScale = Vector3.one * _fxScale * (_subSkill.FxScale > 0 ? _subSkill.FxScale : 1);


                FxScaleChange fsc = _fx.GetComponent<FxScaleChange>();
                if (fsc != null)
                {
                    fsc.SetConfig(_fxScale);
                }

                // A zero StartEuler means no direction was given, so the effect takes identity
                // rotation relative to its parent; otherwise the world rotation comes from the
                // Euler angles.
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

        // The broadcast runs on every CreateFx call, whether the effect was reused, freshly pooled
        // or null. The camera shake is limited to the local player's own skills.
        SubSkill.Notify.broadcast((ushort)NoticeID.SKILL_ADD_FX, _fx);
        if (_subSkill.Ctrl == PlayerCtrl.LocalPlayerInstance)
        {
            GameCamera.instance.AtkShake(_subSkill.MainSkillId, GameCamera.SkillShakeType.Fire);
        }
    }

    public override void Action()
    {
        base.Action();

        if (_isAddToTarget == true)
        {
            if (_fx == null)
            {
                return;
            }

            if (_isCircle == true)
            {
                _fx.transform.rotation = Quaternion.identity;
            }

            // An effect not parented under TranSurroundFxStay has its scale reset each frame to
            // the trigger scale alone, without the sub-skill factor used in CreateFx.
            if (_fx.transform.parent != _subSkill.Ctrl.TranSurroundFxStay)
            {
                _fx.transform.localScale = Vector3.one * _fxScale;
            }
        }

        if (_isLifeTime == true)
        {
            // When time runs out this trigger does not call End itself; it only broadcasts
            // FX_PLAY_FINISH.
            _lifeTime -= Time.deltaTime;
            if (_lifeTime <= 0)
            {
                SubSkill.Notify.broadcast(((ushort)NoticeID.FX_PLAY_FINISH), false);
            }
        }
    }

    public override void End()
    {
        RuneSkillData rsd = SkillTrigger.ParseSkillTxt.Instance.GetRuneSkillData(SubSkill.MainSkillId);

        // Only effects taken from the pool here are recycled, keyed by _fxName, and a shared
        // sub-skill Fx is left alone.
        if (SubSkill.Fx == null && _fx != null)
        {
            GamePool.instance.RecycleGO(_fxName, _fx.transform);
        }
        // Removing the timer stops a pending delayed CreateFx from spawning an effect after the
        // trigger has ended.
        if (_timer != null)
        {
            Inst.Remove(_timer);
        }
        base.End();
    }

    public override SkillTrigger.TriggerState OnUpdate()
    {
        return base.OnUpdate();
    }
}
