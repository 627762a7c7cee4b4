/*
 * Finish handlers for sub-skills: each SkillFinish ends the sub-skill's remaining triggers, then
 * either starts follow-up sub-skills from _nextSubSkill or plays hit effects, and finally returns
 * the effect object to the pool. The fly variants pass their own HitHistory dictionary to every
 * follow-up, so a player already hit by one link is remembered along the whole chain. The
 * single-chain variant hands its own Fx object to one follow-up, and recycles it, possibly after a
 * delay, only when no next target is found. The next-skill variants restart children from the
 * current Fx position, or from the stored start position when there is no Fx.
 */
using SkillTrigger;
using UnityEngine;


/// <summary>
/// 分身飞出
/// </summary>
public class SkillPerfFlyDivision : SkillPerfFlyBase
{
    public SkillPerfFlyDivision(SubSkillBase subSkill)
        : base(subSkill)
    {
        
    }
    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();
        if (_subSkill.Triggers != null)
        {
            for (int i = 0, count = _subSkill.Triggers.Length; i < count; i++)
            {
                // Triggers already in the End state are skipped, so End runs at most once for each
                // of them here.
                if (_subSkill.Triggers[i].TriggerState != TriggerState.End)
                    _subSkill.Triggers[i].End();
            }
        }
        if (FinishByHit)
        {
            Vector3 foward = Vector3.zero;
            //瞄准第一个玩家的位置
            SkillCollider skillCollider = _subSkill.Fx.GetComponent<SkillCollider>();
            // A zero vector means no hit position was recorded, and then foward stays zero and the
            // fan below is built around a zero Euler angle.
            if (skillCollider.HitPlayerPos != Vector3.zero)
            {
                foward = (skillCollider.HitPlayerPos - _subSkill.Fx.transform.position).normalized;
                foward.y = 0;
                Vector3 euler = -foward;
                euler.y = 0;
                // foward ends up as the Fx's current Euler angles, so the fan is centred on the
                // projectile's present heading.
                foward = _subSkill.Fx.transform.eulerAngles;
            }

            if (_nextSubSkill != null)
            {
                for (int i = 0, count = _nextSubSkill.Count; i < count; i++)
                {
                    SubSkillBase subSkill = _nextSubSkill[i];
                    // Children fan out 15 degrees apart in yaw around foward, and the integer
                    // division centres the fan: Count 3 gives offsets -15, 0 and 15, while Count 4
                    // gives -30, -15, 0 and 15.
                    _subSkill.Fx.transform.rotation = Quaternion.Euler(foward + Vector3.up * (i - _nextSubSkill.Count / 2) * 15);
                    // Each child gets a fresh SkillTarget carrying its fanned angle and the Fx
                    // position, and that target is also stored back on this sub-skill.
                    _subSkill.SkillTarget =
                        new SkillTarget(foward + Vector3.up * (i - _nextSubSkill.Count / 2) * 15 , _subSkill.Fx.transform.position);
                    subSkill.SetSkillTarget(_subSkill.SkillTarget);
                    subSkill.StartLogic(_subSkill.Ctrl.OwnerID);
                    // The dictionary is passed by reference, so all children share one hit record
                    // with this sub-skill.
                    subSkill.SetNextSkillHitHistory(_subSkill.HitHistory);
                }
            }
        }
        else
        {
            // A finish without a hit only plays the configured hit effects at the Fx position, and
            // no follow-up sub-skill starts.
            _subSkill.PlayHitFx();
        }
        // Runs after the children have read the Fx position and rotation, because it may return
        // the Fx to the pool.
        _subSkill.RecycleGo();
    }
}

/// <summary>
/// 弹弹弹
/// </summary>
public class SkillPerfSingleChain_Once : SkillPerfFlyBase
{
    private bool _finishiByHit;
    /// <summary>
    /// _delay is the recycle delay in seconds, and _dis is the distance handed to the next-target
    /// search.
    /// </summary>
    private float _delay;
    private float _dis;

    public SkillPerfSingleChain_Once(SubSkillBase subSkill, float delayDestroy, float dis)
        : base(subSkill)
    {
        _delay = delayDestroy;
        _dis = dis;
    }
    public override void SkillFinish(bool FinishByHit)
    {
        RuneData rd = ParseSkillTxt.Instance.GetRuneSkillData(_subSkill.MainSkillId);

        if (_subSkill.Triggers != null)
        {
            int TrCount = _subSkill.Triggers.Length;
            _subSkill.Notify.CleanUp();
            // Every trigger is ended, whatever its current state.
            for (int i = 0; i < TrCount; i++)
            {
                _subSkill.Triggers[i].End();
            }
        }
        _finishiByHit = FinishByHit;
        if (_finishiByHit)
        {
            if (_subSkill.Ctrl != null  && !_subSkill.Ctrl.HasDead
               && _nextSubSkill != null)
            {
                int srCount = _nextSubSkill.Count;
                // Players already hit are looked up from the hit-history keys and passed to the
                // next-target search together with _dis.
                CharacterBaseCtrl[] myHitCtrls = new CharacterBaseCtrl[_subSkill.HitHistory.Keys.Count];
                {
                    int i = 0;
                    foreach (string key in _subSkill.HitHistory.Keys)
                    {
                        myHitCtrls[i] = RoomDataManager.instance.GetPlayerCtrl(key);
                        i++;
                    }
                }
                CharacterBaseCtrl sCtrl = null;
                // At most one follow-up starts, because the loop stops at the first index for
                // which the search returns a controller. With an empty _nextSubSkill, sCtrl stays
                // null and the Fx is recycled.
                for (int i = 0; i < srCount; i++)
                {
                    sCtrl = SkillTools.GetSkillTarget_RemoveSomedies(_subSkill.Fx.transform.position, _subSkill.Ctrl, _subSkill.SkillTarget.TargetType,
                        myHitCtrls, _dis);

                    if (sCtrl != null)
                    {
                        SubSkillBase subSkill = _nextSubSkill[i];
                        // The follow-up aims straight from the Fx to the found player. The Fx is
                        // rotated to face that player, and the new SkillTarget carries the
                        // player's id.
                        Vector3 nextSkillDir = (sCtrl.transform.position - _subSkill.Fx.transform.position).normalized;
                        Quaternion rotation = Quaternion.LookRotation(nextSkillDir);
                        Vector3 euler = rotation.eulerAngles;
                        _subSkill.Fx.transform.rotation = Quaternion.Euler(euler);
                        SkillTarget target = new SkillTarget(euler,
                                                _subSkill.Fx.transform.position, sCtrl.OwnerID, _subSkill.SkillTarget.TargetType);
                        subSkill.SetSkillTarget(target);
                        // The same Fx object moves on to the follow-up instead of being recycled,
                        // so the projectile continues as one GameObject along the chain.
                        subSkill.SetFx(_subSkill.Fx);
                        subSkill.StartLogic(_subSkill.Ctrl.OwnerID);
                        subSkill.SetNextSkillHitHistory(_subSkill.HitHistory);
                        break;
                    }
                }
                if (sCtrl == null)
                {
                    // No target was found, so the chain stops here and the Fx is released.
                    Recycle();
                    return;
                }
            }
            else
            {
                Recycle();
                return;
            }
        }
        else
        {
            Recycle();
        }
    }

    /// <summary>
    /// Returns the Fx to the pool after _delay seconds when _delay is positive (0.5 becomes a 500
    /// ms timer), and at once otherwise.
    /// </summary>
    private void Recycle()
    {
        if (_delay > 0)
        {
            TimerSystem.Inst.AddModeTimer((int)(_delay * 1000), new Callback(() =>
            {
                _subSkill.RecycleGo();
            }), true);
        }
        else
        {
            _subSkill.RecycleGo();
        }
    }
}

/// <summary>
/// 播放结束特效并启动后续子技能
/// </summary>
public class SkillPerfSpecial_NextSkill : SkillPerfBase
{
    private string _finishFxStr;

    private GameObject _finishFx;

    public SkillPerfSpecial_NextSkill(SubSkillBase subSkill, string finishFx = "")
        : base(subSkill)
    {
        _finishFxStr = finishFx;
    }
    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();

        if (_subSkill.Fx != null && !string.IsNullOrEmpty(_finishFxStr))
        {
            // The finish effect is taken from the effect pool and placed at the Fx position, with
            // its height fixed at 0.5.
            _finishFx = GamePool.instance.GetGO(_finishFxStr, true, GamePool.PoolType.Effect);
            Vector3 pos = _subSkill.Fx.transform.position; 
            pos.y = 0.5f;
            _finishFx.transform.position = pos;
        }

        if (_subSkill.Triggers != null)
        {
            for (int i = 0, count = _subSkill.Triggers.Length; i < count; i++)
            {
                if (_subSkill.Triggers[i].TriggerState != TriggerState.End)
                    _subSkill.Triggers[i].End();
            }
        }
        if (_nextSubSkill != null)
        {
            // Each follow-up inherits this sub-skill's start angle and target type and starts at
            // the Fx position, or at the stored start position when there is no Fx. The target id
            // is the literal "0", and no hit history is passed on.
            for (int i = 0; i < _nextSubSkill.Count; i++)
            {
                SkillTarget target = new SkillTarget(_subSkill.SkillTarget.StartEuler,
                    _subSkill.Fx == null ? _subSkill.SkillTarget.StartPos : _subSkill.Fx.transform.position, "0",
                    _subSkill.SkillTarget.TargetType);
                _nextSubSkill[i].SetSkillTarget(target);
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
            }
        }
        // Runs last because the loop above reads the Fx position.
        _subSkill.RecycleGo();
    }
}

/// <summary>
/// Same hand-off as SkillPerfSpecial_NextSkill, without the finish effect.
/// </summary>
public class SkillPerfSpecial_NextSkillEnd : SkillPerfBase
{
    public SkillPerfSpecial_NextSkillEnd(SubSkillBase subSkill)
        : base(subSkill)
    {

    }
    public override void SkillFinish(bool FinishByHit)
    {
        _subSkill.Notify.CleanUp();

        // A null trigger array counts as zero triggers.
        int tCount = _subSkill.Triggers != null ? _subSkill.Triggers.Length : 0;
        for (int i = 0; i < tCount; i++)
        {
            if (_subSkill.Triggers[i].TriggerState != TriggerState.End)
                _subSkill.Triggers[i].End();
        }

        if (_nextSubSkill != null)
        {
            for (int i = 0; i < _nextSubSkill.Count; i++)
            {
                SkillTarget target = new SkillTarget(_subSkill.SkillTarget.StartEuler,
                    _subSkill.Fx == null ? _subSkill.SkillTarget.StartPos : _subSkill.Fx.transform.position, "0",
                    _subSkill.SkillTarget.TargetType);
                _nextSubSkill[i].SetSkillTarget(target);
                _nextSubSkill[i].StartLogic(_subSkill.Ctrl.OwnerID);
            }
        }
        _subSkill.RecycleGo();
    }
}
