/*
 * Shows a pooled effect at the caster for a fixed time without assigning a world rotation, so an
 * unparented effect keeps the rotation it already had. Start places it and broadcasts
 * SKILL_ADD_FX, and Action counts the lifetime down and calls End. End recycles the effect and,
 * when needFinish is set, broadcasts FX_PLAY_FINISH.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayFxInSelfRotation : SkillTrigger.SkillTriggerBase
{
    protected string _fxName;
    protected Vector3 _fxOffset;
    protected bool _isAddToTarget;
    protected float _lifeTime;
    protected GameObject _fx;
    protected Vector3 _scale;
    protected bool _relative;
    protected bool _useBulletPoint;
    protected bool _useFinish;

    public SkillTrigger_PlayFxInSelfRotation(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, float lifeTime, Vector3 offset = default, bool relative = false, bool addToTarget = false, Vector3? scale = null, bool needFinish = true, bool useBulletPoint = false) : base(index, subSkillBase, condition)
    {
        this._isAddToTarget = addToTarget;
        this._lifeTime = lifeTime;
        this._fxOffset = offset;
        this._fxName = fxName;
        this._scale = scale ?? Vector3.one;
        this._relative = relative;
        this._useBulletPoint = useBulletPoint;
        // needFinish defaults to true, so End signals the finish unless a caller passes false.
        _useFinish = needFinish;
    }

    public override void Start()
    {
        base.Start();

        Vector3 initPos = Vector3.zero;
        if (_relative == false)
        {
            initPos = _subSkill.Ctrl.SelfTrans.position + _fxOffset;
        }
        else
        {
            initPos = _subSkill.Ctrl.SelfTrans.TransformPoint(_fxOffset);
        }

        if (_useBulletPoint == true)
        {
            // The shoot start point replaces the offset-based position entirely.
            initPos = _subSkill.Ctrl.modelEntity.Transform_ShootStartPoint.position;
        }

        _fx = GamePool.instance.GetGO(_fxName, true, GamePool.PoolType.Effect);
        if (_fx != null)
        {
            _fx.transform.position = initPos;
            if (_isAddToTarget == true)
            {
                _fx.transform.parent = _subSkill.Ctrl.SelfTrans;
                _fx.transform.localRotation = Quaternion.identity;
            }
            // A y offset of exactly zero snaps height to the caster's TranBone, and any other y
            // keeps the computed height.
            if (_fxOffset.y == 0)
            {
                _fx.transform.position = new Vector3(_fx.transform.position.x, _subSkill.Ctrl.TranBone.position.y, _fx.transform.position.z);
            }
            _fx.transform.localScale = _scale;
            _fx.SetActive(true);
        }

        // SKILL_ADD_FX is broadcast even when the pool returned no effect, in which case it
        // carries null.
        SubSkill.Notify.broadcast((ushort)NoticeID.SKILL_ADD_FX, _fx);
    }

    public override void Action()
    {
        base.Action();

        _lifeTime -= Time.deltaTime;
        if (_lifeTime <= 0)
        {
            End();
        }
    }

    public override void End()
    {
        base.End();

        if (_fx != null)
        {
            GamePool.instance.RecycleGO(_fx.name, _fx.transform);
        }

        // The finish broadcast comes after recycling, so it is sent once the effect is back in the
        // pool.
        if(_useFinish)
            SubSkill.Notify.broadcast((ushort)NoticeID.FX_PLAY_FINISH, false);
    }
}
