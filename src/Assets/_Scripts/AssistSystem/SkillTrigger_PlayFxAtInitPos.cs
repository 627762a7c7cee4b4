/*
 * Plays a pooled effect at the sub-skill's stored InitPos for a fixed time. Action counts the
 * lifetime down, and End recycles the effect by its object name.
 */
using UnityEngine;
using DG.Tweening;

public class SkillTrigger_PlayFxAtInitPos : SkillTrigger.SkillTriggerBase
{
    protected string _fxName;
    protected Vector3 _fxOffset;
    protected bool _isAddToTarget;
    protected float _lifeTime;
    protected GameObject _fx;
    protected float _scale;

    public SkillTrigger_PlayFxAtInitPos(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, float lifeTime, Vector3 offset, bool addToTarget, float scale = 1) : base(index, subSkillBase, condition)
    {
        this._isAddToTarget = addToTarget;
        this._lifeTime = lifeTime;
        this._fxOffset = offset;
        this._fxName = fxName;
        this._scale = scale;
    }

    public override void Start()
    {
        base.Start();

        Vector3 initPos = Vector3.zero;

        // The offset is added in world axes, with no rotation. SkillTrigger_PlayFxBySearchType is
        // one writer of InitPos.
        initPos = _subSkill.InitPos + _fxOffset;

        _fx = GamePool.instance.GetGO(_fxName, true, GamePool.PoolType.Effect);
        if (_fx != null)
        {
            _fx.transform.position = initPos;
            if (_isAddToTarget == true)
            {
                // Setting parent keeps the world position, so the effect stays at its spawn point
                // and then moves with the caster.
                _fx.transform.parent = _subSkill.Ctrl.SelfTrans;
                _fx.transform.localRotation = Quaternion.identity;
            }
            // The single scale value applies to all axes, so 2 gives (2,2,2).
            _fx.transform.localScale = Vector3.one * _scale;
            _fx.SetActive(true);
        }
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
    }
}
