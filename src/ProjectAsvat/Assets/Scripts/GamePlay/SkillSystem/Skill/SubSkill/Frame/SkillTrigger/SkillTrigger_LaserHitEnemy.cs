/*
 * Keeps a beam between the controller and one chosen enemy. Start loads the rune skill data for
 * the main skill and takes a projectile effect and a hit effect from the pool. Each Action, while
 * the mission runs, re-picks a target every 0.3 s and places and stretches the beam when the
 * target is alive and within _range. It also broadcasts 103 with the target's collider at most
 * once per _interval. The current target is recorded in the controller's SkillTargetDic, and End
 * returns both effects to the pool.
 */
using UnityEngine;
using SkillTrigger;

public class SkillTrigger_LaserHitEnemy : SkillTrigger.SkillTriggerBase
{
    private GameObject _fx;
    private GameObject _hitFx;
    private float _range;
    private float _interval;
    private CharacterBaseCtrl _target;
    private RuneSkillData _runeSkillDt;
    private float _searchTime;
    private Vector3 _dir;
    /// <summary>
    /// This is the earliest Time.time for the next hit; 0 means the next in-range frame hits.
    /// </summary>
    private float _nextAtkTime;
    private bool _showFx;
    public SkillTrigger_LaserHitEnemy(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float range, float interval = 0.2f)
        : base(index, subSkillBase, condition)
    {
        _range = range;
        _interval = interval;
    }

    public override void Start()
    {
        base.Start();
        _runeSkillDt = ParseSkillTxt.Instance.GetRuneSkillData(_subSkill.MainSkillId);
        _fx = GamePool.instance.GetGO(_runeSkillDt.RuneFxData.Projectile, false, GamePool.PoolType.Effect);
        _hitFx = GamePool.instance.GetGO(_runeSkillDt.RuneFxData.Cast, false, GamePool.PoolType.Effect);
    }

    public override void Action()
    {
        // Outside the MissionStart state nothing moves or hits, and the effects keep their last
        // visibility.
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart) return;
        if (_subSkill.Ctrl.HasDead && _triggerState != TriggerState.End) return;
        base.Action();
        if (Time.time > _searchTime)
        {
            SearchTarget();
        }
        if (_target != null && !_target.HasDead)
        {
            float dis = Vector3.Distance(_target.SelfTrans.position, _subSkill.Ctrl.SelfTrans.position);
            if (dis <= _range)
            {
                _showFx = true;
                _dir = (_target.SelfTrans.position - _subSkill.Ctrl.SelfTrans.position).normalized;
                _fx.transform.position = _subSkill.Ctrl.TranFx.position + _dir * 0.8f;
                // The beam starts 0.8 out, and its z scale is the remaining length divided by 6:
                // at a distance of 6.8 the scale is 1, and at 3.8 it is 0.5.
                _fx.transform.localScale = new Vector3(1, 1, (dis-0.8f) / 6f);
                _fx.transform.rotation = Quaternion.LookRotation(_dir);
                // The hit effect sits 0.8 back from the target's TranFx, along the beam.
                _hitFx.transform.position = _target.TranFx.position - _dir * 0.8f;
                if (Time.time >= _nextAtkTime)
                {
                    _nextAtkTime = Time.time + _interval;
                    // With _interval 0.2, a target held in range for one second is hit about five
                    // times.
                    SubSkill.Notify.broadcast<Collider, Vector3, SkillCollider.OnTriggerType >(103, _target.GetComponent<Collider>(), _target.transform.position, SkillCollider.OnTriggerType.Stay);
                }
            }
            else
            {
                _showFx = false;
            }
        }
        else
        {
            _showFx = false;
        }
        _fx.SetActive(_showFx);
        _hitFx.SetActive(_showFx);
    }

    private void SearchTarget()
    {
        // The previous target's entry is cleared first, so an old pick does not linger in
        // SkillTargetDic after the search.
        if (_target != null && _subSkill.Ctrl.SkillComponent.SkillTargetDic.ContainsKey(_target.OwnerID))
        {
            _subSkill.Ctrl.SkillComponent.SkillTargetDic.Remove(_target.OwnerID);
        }
        _searchTime = Time.time + 0.3f;
        CharacterBaseCtrl target = null;
        // A search type not listed here leaves target null, which hides the effects until the next
        // search.
        switch (_runeSkillDt.SearchType)
        {
            case RuneSkillData.SearchEnemyType.MinDis:
                target = SkillTools.GetSkillTarget_MinDis(_subSkill.Ctrl, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, false, _range, true);
                break;
            case RuneSkillData.SearchEnemyType.MaxDis:
                target = SkillTools.GetSkillTarget_MaxDis(_subSkill.Ctrl, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, false, _range, true);
                break;
            case RuneSkillData.SearchEnemyType.MinHp:
                target = SkillTools.GetSkillTarget_MinHp(_subSkill.Ctrl, _subSkill.Ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, false, _range);
                break;
            case RuneSkillData.SearchEnemyType.MaxHp:
                target = SkillTools.GetSkillTarget_MaxHp(_subSkill.Ctrl, _subSkill.Ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, false, _range);
                break;
            case RuneSkillData.SearchEnemyType.Random:
                target = SkillTools.GetSkillTarget_Random(_subSkill.Ctrl, _subSkill.Ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, false, _range, null);
                break;
            case RuneSkillData.SearchEnemyType.MinHpPercent:
                target = SkillTools.GetSkillTarget_MinHpPercent(_subSkill.Ctrl, _subSkill.Ctrl.SelfTrans.position, (SkillTargetEnum)_runeSkillDt.RuneFxData.SkillTarget, false, _range, true);
                break;
        }
        // A newly chosen target is hit on its first in-range frame, while keeping the same target
        // keeps the current timing.
        if (target != null && _target != target)
        {
            _nextAtkTime = 0;
        }
        _target = target;
        if (_target != null && !_subSkill.Ctrl.SkillComponent.SkillTargetDic.ContainsKey(_target.OwnerID))
        {
            _subSkill.Ctrl.SkillComponent.SkillTargetDic.Add(_target.OwnerID, _runeSkillDt.SkillId);
        }
    }

    public override void End()
    {
        base.End();
        // Both effects are returned by name, so Start must have taken them from the pool.
        GamePool.instance.RecycleGO(_fx.name, _fx.transform);
        GamePool.instance.RecycleGO(_hitFx.name, _hitFx.transform);
    }
}
