/*
 * Drives a fist effect that orbits the caster and, on command, extends toward the player's target
 * by stretching a link and a collider. Fly with true fires after a 0.5 s debounce, and Fire aims
 * at PlayerCtrl.Target. NormalFly grows the Fist and Link pieces and the box collider each frame
 * until a character is hit or the reach limit is passed, then shrinks them and sets FlyIdle. Fly
 * with false starts a 0.15 s return onto the orbit. The four handlers added in the constructor are
 * released in End.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillTrigger_PlayAround_Fist : SkillTrigger_PlayAround
{
    protected bool _activeFly;
    protected bool _hasFlyBack;

    /// <summary>
    /// Length of the return lerp in seconds.
    /// </summary>
    protected float _flyBackTime = 0.15f;

    protected float _curTime;

    protected BoxCollider _collider;
    protected GameObject Fist;
    protected GameObject Link;

    protected float _playTime;
    /// <summary>
    /// Rest values for the collider centre z and the fist local y. _acceleration sets the random
    /// growth rate and _maxDis the furthest fist local y.
    /// </summary>
    protected float _resetColCenterZ = 0.75f;
    protected float _resetFistPosY = 1;
    protected float _acceleration = 140;
    protected float _maxDis = 10f;
    protected bool _fire;
    protected float _fireSpeed;
    protected float _resetTime;
    protected CharacterBaseCtrl _target;
    protected RuneSkillData _runeSkillDt;

    /// <summary>
    /// Time.time of the last accepted press.
    /// </summary>
    private float _startPlayTime = 0;    //两次点击屏蔽时间

    public SkillTrigger_PlayAround_Fist(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed,
        float radius, float startAngle, int forward = 1, BodyBips bodyBip = BodyBips.None, float angleOffset = OutsideAngle, bool hide = true) : base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
    {
        _subSkill.Notify.add<bool>(BEnum.GameEvent.Skill_DirFly, Fly);
        _subSkill.Notify.add(BEnum.GameEvent.Skill_ChainReset, ResetPosition);
        _subSkill.Notify.add<Collider, Vector3, SkillCollider.OnTriggerType>(BEnum.GameEvent.SkillCollideEvent, ReceiveHit);
        _subSkill.Notify.add(BEnum.GameEvent.Fist_Fire, Fire);
    }

    public override void Start()
    {
        base.Start();
        if (_hide)
        {
            _subSkill.Fx.SetActive(false);
        }

        // The effect must carry SkillCollider_Fist and BoxCollider; the fist root and link are
        // cached from the former.
        SkillCollider_Fist subCollider = _subSkill.Fx.GetComponent<SkillCollider_Fist>();
        _collider = _subSkill.Fx.GetComponent<BoxCollider>();
        Fist = subCollider.Root;
        Link = subCollider.Link;
        _runeSkillDt = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.GetRuneSkillData(_subSkill.MainSkillId);
    }

    private void Fire()
    {
        // Aims only at the caster's PlayerCtrl.Target. Without one, the blade is set for orbit and
        // the effect is turned to the orbit angle, with no firing.
        _target = null;
        //寻找目标
        if ((_subSkill.Ctrl as PlayerCtrl).Target != null)
        {
            _target = (_subSkill.Ctrl as PlayerCtrl).Target;
        }

        if (_target != null)
        {
            (_subSkill as SubSkillAround_Bullet).FlyIdle = false;
            SetBlateAngle(true);
            _fire = true;
            _playTime = 0;
            _subSkill.Fx.transform.LookAt(new Vector3(_target.SelfTrans.position.x, _subSkill.Fx.transform.position.y, _target.SelfTrans.position.z));
        }
        else
        {
            SetBlateAngle(false);
            _subSkill.Fx.transform.rotation = _calculateRot;
            return;
        }
    }

    protected virtual void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
    {
        // Hitting any character stops the extension, so NormalFly starts retracting. A collider
        // without CharacterBaseCtrl clears _target but leaves _fire set.
        _target = collider.GetComponent<CharacterBaseCtrl>();
        if (_target != null)
        {
            _fire = false;
            _playTime = 0;
        }
    }

    protected void NormalFly()
    {
        _playTime += Time.deltaTime;
        // The effect stays on the orbit point; only the fist's pieces move.
        _subSkill.Fx.transform.position = _calculatePos;
        //发射过程
        if (_fire)
        {
            // Growth is _speed × 0.1 × (1 + a random 70–210 × _playTime), recomputed each frame
            // rather than accumulated. With _speed 10, a draw of 140 and _playTime 0.5 this is 71.
            // At a 0.02 s frame the extension 71 × 0.02 = 1.42 puts the fist at local y 2.42.
            _fireSpeed = _speed * 0.1f * (1 + Random.Range(_acceleration * 0.5f, _acceleration * 1.5f) * _playTime);
            // Once the extension would pass _maxDis, firing stops and the fist retracts.
            if (_resetFistPosY + _fireSpeed * Time.deltaTime <= _maxDis)
            {
                Fist.transform.localPosition = new Vector3(0, _resetFistPosY + _fireSpeed * Time.deltaTime, 0);
                Link.transform.localScale = new Vector3(1, 1 + _fireSpeed * Time.deltaTime, 1);
                _collider.center = new Vector3(0, 0, _resetColCenterZ + _fireSpeed * Time.deltaTime);
                //子弹的朝向朝保存的目标走
                if (_target != null)
                {
                    _subSkill.Fx.transform.LookAt(new Vector3(_target.SelfTrans.position.x, _subSkill.Fx.transform.position.y, _target.SelfTrans.position.z));
                }
            }
            else
            {
                _playTime = 0;
                _fire = false;
            }
        }
        else
        {
            // Retraction lowers _fireSpeed by 2000 per second (_maxDis × 200), which is 40 at a
            // 0.02 s frame, clamped at 0. At zero the sub-skill is marked FlyIdle.
            _fireSpeed = Mathf.Max(0f, _fireSpeed - Time.deltaTime * _maxDis * 200);
            Fist.transform.localPosition = new Vector3(0, _resetFistPosY + _fireSpeed * Time.deltaTime, 0);
            Link.transform.localScale = new Vector3(1, 1 + _fireSpeed * Time.deltaTime, 1);
            _collider.center = new Vector3(0, 0, _resetColCenterZ + _fireSpeed * Time.deltaTime);
            if (_fireSpeed <= 0)
            {
                (_subSkill as SubSkillAround_Bullet).FlyIdle = true;
            }
        }
    }

    protected override void Calcute()
    {
        // While flying, the orbit advances at a tenth of RunningSpeed.
        _startAngle += _forward * (_activeFly ? 0.1f : 1) * RunningSpeed * UnityEngine.Time.deltaTime;
        _fxRot = Quaternion.Euler(0, _startAngle + _angleOffset * _forward, 0);
        _calculateRot = Quaternion.Euler(0, _startAngle, 0);

        if (_bip == BodyBips.Body)
            _calculatePos = _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position + _calculateRot * (_forward == 1 ? Vector3.left : Vector3.right) * _radius * (1 + _radiusAdd);
        else if (_bip == BodyBips.Hand)
            _calculatePos = _subSkill.Ctrl.modelEntity.Hand.position + Vector3.up * 0.5f + _calculateRot * (_forward == 1 ? Vector3.left : Vector3.right) * _radius * (1 + _radiusAdd);
    }

    public override void Action()
    {
        // Frozen outside MissionStart or while the SubSkillAround is paused.
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart || (_subSkill as SubSkillAround).Pause)
        {
            return;
        }

        SetVelocity();
        Calcute();
        if (!_hasFlyBack && _activeFly)
        {
            NormalFly();
        }
        else if (_hasFlyBack)
        {
            _curTime += Time.deltaTime;
            // For the first 20% of the return (0.03 s with the default 0.15 s) the fist is reset
            // to rest and the effect faces the FX parent. After that it blends toward the orbit
            // rotation, snapping on the forward -1 side.
            if (_curTime / _flyBackTime <= 0.2f)
            {
                Fist.transform.localPosition = new Vector3(0, _resetFistPosY, 0);
                Link.transform.localScale = new Vector3(1, 1, 1);
                _collider.center = new Vector3(0, 0, _resetColCenterZ);
                _subSkill.Fx.transform.rotation = Quaternion.LookRotation(_subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position - _subSkill.Fx.transform.position);
            }
            else
            {
                SetBlateAngle(false);
                if (_forward == -1)
                {
                    _subSkill.Fx.transform.rotation = _fxRot;
                }
                else
                {
                    _subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
                }
            }
            _subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
            // The return ends after _flyBackTime. Vector3.Lerp clamps t, so the position lands on
            // the orbit point.
            if (_curTime >= _flyBackTime)
            {
                _hasFlyBack = false;
                _curTime = 0;
            }
        }
        else
        {
            SetBlateAngle(false);
            _subSkill.Fx.transform.rotation = _fxRot;
            _subSkill.Fx.transform.position = _calculatePos;
        }
    }

    public void Fly(bool activeFly)
    {
        //按下2次在0.5上会出现一开始开炮很少后面炸出来了看上去一次的样子
        SetBlateAngle(true);
        if (activeFly)
        {
            // Presses within 0.5 s of the last accepted one are ignored, yet _activeFly and
            // _curTime below are still updated. Because _startPlayTime starts at 0, the first
            // press needs Time.time of at least 0.5.
            if (UnityEngine.Time.time - _startPlayTime >= 0.5f)//没到0.5秒时间  禁止
            {
                _startPlayTime = UnityEngine.Time.time;
                _playTime = 0;
                // Points the effect outward from the FX parent on the horizontal plane before Fire
                // may re-aim it at a target.
                var rot = (_subSkill.Fx.transform.position - _subSkill.Ctrl.modelEntity.Transform_FXParent.transform.position).normalized;
                rot.y = 0.0f;
                _subSkill.Fx.transform.rotation = Quaternion.LookRotation(rot);
                _hasFlyBack = false;
                Fire();
            }
        }
        else if (_activeFly)
        {
            // Releasing while flying starts the return from the current position and restores
            // _speed from the rune data.
            _hasFlyBack = true;
            _startBackPos = _subSkill.Fx.transform.position;
            _speed = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.GetRuneSkillData(SubSkill.MainSkillId).Speed;
        }
        _activeFly = activeFly;
        _curTime = 0;
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.release<bool>(BEnum.GameEvent.Skill_DirFly, Fly);
        _subSkill.Notify.release(BEnum.GameEvent.Skill_ChainReset, ResetPosition);
        _subSkill.Notify.release<Collider, Vector3, SkillCollider.OnTriggerType>(BEnum.GameEvent.SkillCollideEvent, ReceiveHit);
        _subSkill.Notify.release(BEnum.GameEvent.Fist_Fire, Fire);
    }
}
