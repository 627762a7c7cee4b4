/*
 * Shows a pooled effect around the casting character for a fixed time. Start computes the spawn
 * point from the caster's transform or from the model's shoot start point, then takes the effect
 * from GamePool and places it. Action counts the lifetime down each frame and calls End when it
 * runs out, and End returns the effect to the pool by its object name.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayFxAtAtkPos : SkillTrigger.SkillTriggerBase
{
    protected string _fxName;
    protected Vector3 _fxOffset;
    protected bool _isAddToTarget;
    protected float _lifeTime;
    protected GameObject _fx;
    protected Vector3 _scale;
    protected bool _relative;
    protected bool _useBulletPoint;

    public SkillTrigger_PlayFxAtAtkPos(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, float lifeTime, Vector3 offset = default, bool relative = false, bool addToTarget = false, Vector3? scale = null, bool useBulletPoint = false)     : base(index, subSkillBase, condition)
    {
        this._isAddToTarget = addToTarget;
        this._lifeTime = lifeTime;
        this._fxOffset = offset;
        this._fxName = fxName;
        // A missing scale defaults to (1,1,1). The parameter is nullable because a Vector3 cannot
        // be a constant default.
        this._scale = scale ?? Vector3.one;
        this._relative = relative;
        this._useBulletPoint = useBulletPoint;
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

        // The bullet point replaces the offset-based position entirely.
        if (_useBulletPoint == true)
        {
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
            else
            {
                // A detached effect takes its world rotation from StartEuler, and a zero
                // StartEuler gives identity.
                _fx.transform.rotation = Quaternion.Euler(_subSkill.SkillTarget.StartEuler);
            }
            // Height snaps to the caster's TranBone only when the offset's y is exactly zero. An
            // offset of (0,0,1) snaps, while (0,0.01,1) keeps its computed height.
            if (_fxOffset.y == 0)
            {
                _fx.transform.position = new Vector3(_fx.transform.position.x, _subSkill.Ctrl.TranBone.position.y, _fx.transform.position.z);
            }
            _fx.transform.localScale = _scale;
            _fx.SetActive(true);
        }
    }

    public override void Action()
    {
        base.Action();

        // A lifetime of zero or less ends the trigger on the first Action call.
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
    }
}
