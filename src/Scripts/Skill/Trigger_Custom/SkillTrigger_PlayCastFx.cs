/*
 * Plays a pooled cast effect for a sub-skill. Start picks the spawn point, and CreateFx takes the
 * effect from GamePool, then places, scales and shows it. Action can keep it on the owner. End
 * hands it back to the pool unless its FxDuration has a positive DestroyTime.
 */
using UnityEngine;

public class SkillTrigger_PlayCastFx : SkillTrigger.SkillTriggerBase
{
    /// <summary>
    /// 特效缩放
    /// </summary>
    private float _fxScale;

    /// <summary>
    /// 特效名字
    /// </summary>
    private string _fxName;

    /// <summary>
    /// 偏移位置
    /// </summary>
    private Vector3 _fxOffset;

    /// <summary>
    /// 特效是否添加到角色节点
    /// </summary>
    private bool _isAddToTarget;

    /// <summary>
    /// 状态特效
    /// </summary>
    private GameObject _fx;

    /// <summary>
    /// 相对偏移
    /// </summary>
    protected bool _relativeOffset;

    /// <summary>
    /// When set, Action moves the effect to the owner's offset point each frame and clears its
    /// world rotation.
    /// </summary>
    private bool _justFollow;

	public SkillTrigger_PlayCastFx(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, string fxName, Vector3 fxOffset = default,bool isAddToTarget = false,float fxScale = 1,bool justFollow = false,bool relativeOffset = true)
		: base(index, subSkillBase, condition)
	{
        _fxName = fxName;
        _fxOffset = fxOffset;
        _isAddToTarget = isAddToTarget;
        _fxScale = fxScale;
        _relativeOffset = relativeOffset;
        _justFollow = justFollow;
	}

    public override void Start()
    {
        base.Start();
        Vector3 pos = Vector3.zero;
        // A StartPos of exactly zero means no start point was given, so the owner's TranFx is
        // used. A relative offset goes through TransformPoint and follows that transform's
        // rotation and scale; otherwise it is added in world space.
        if (SubSkill.SkillTarget.StartPos == Vector3.zero)
        {
            if (_relativeOffset)
            {
                pos = _subSkill.Ctrl.TranFx.TransformPoint(_fxOffset);
            }
            else
            {
                pos = _subSkill.Ctrl.TranFx.position + _fxOffset;
            }
        }
        else
        {
            pos = SubSkill.SkillTarget.StartPos;
        }
        CreateFx(pos);
    }

    protected virtual void CreateFx(Vector3 initPos)
    {
        _fx = GamePool.instance.GetGO(_fxName, false, GamePool.PoolType.Effect);

        if (_fx != null)
        {
            if (_isAddToTarget)
            {
                // Parented under the owner's TranFx without keeping its world position, then
                // placed at initPos in world space.
                _fx.transform.SetParent(_subSkill.Ctrl.TranFx, false);
                _fx.transform.position = initPos;
            }
            else
            {
                _fx.transform.SetParent(null);
            }
            _fx.transform.position = initPos;
            // Example: _fxScale 2 with a sub-skill FxScale of 1.5 gives 3; an FxScale of 0 or less
            // counts as 1, giving 2.
            _fx.transform.localScale = Vector3.one * _fxScale * (_subSkill.FxScale > 0 ? _subSkill.FxScale : 1);
            _fx.transform.localRotation = Quaternion.identity;

            _fx.SetActive(true);
        }
        // The local player's camera shake runs even when the pool returned no effect.
        if (_subSkill.Ctrl == PlayerCtrl.LocalPlayerInstance)
        {
            GameCamera.instance.AtkShake(_subSkill.MainSkillId, GameCamera.SkillShakeType.Cast);
        }
    }

    public override void Action()
    {
        base.Action();
        if(_fx == null)
        {
            return;
        }
        if (_justFollow)
        {
            if (_relativeOffset)
            {
                _fx.transform.position = _subSkill.Ctrl.TranFx.TransformPoint(_fxOffset);
            }
            else
            {
                _fx.transform.position = _subSkill.Ctrl.TranFx.position + _fxOffset;
            }
            _fx.transform.rotation = Quaternion.identity;
        }
    }

    public override void End()
    {
        if (_fx != null)
        {
            FxDuration fxDuration = _fx.GetComponent<FxDuration>();
            if (fxDuration == null || fxDuration.DestroyTime <= 0)
            {
                GamePool.instance.RecycleGO(_fx.name, _fx.transform);
            }
        }
        
        base.End();
    }

}
