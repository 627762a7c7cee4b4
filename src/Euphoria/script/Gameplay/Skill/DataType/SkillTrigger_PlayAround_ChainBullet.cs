/*
 * Sends the orbiting effect from target to target in a chain and then brings it back into orbit.
 * While flying, NormalFly steers it toward _target on the horizontal plane. WhenHit, the collision
 * handler, marks the struck character as LastHitPlayer and calls SearchTarget for a new random
 * target, recording targets in the caster's SkillTargetDic. When no other target is left, the
 * effect heads back to the caster or lerps onto the orbit through FlyAround. Fly switches between
 * flying and returning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillTrigger_PlayAround_ChainBullet : SkillTrigger_PlayAround_Fly
{
    public enum BulletState
    {
        Sleep,
        SearchTarget,
        FlyToTarget,
    }

    private bool _backToSelf;

    private CharacterBaseCtrl _target;

    private Vector3 _dir;

    public SkillTrigger_PlayAround_ChainBullet(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed,
        float radius, float startAngle, int forward = 1, BodyBips bodyBip = BodyBips.None, float angleOffset = OutsideAngle, bool hide = true) : base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide)
    {
        // Subscribed here and released in End.
        _subSkill.Notify.add<Collider, Vector3, SkillCollider.OnTriggerType>(BEnum.GameEvent.SkillCollideEvent, WhenHit);
    }

    public override void Start()
    {
        base.Start();
    }

    protected void WhenHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
    {
        var hitPlayer = collider.GetComponent<CharacterBaseCtrl>();
        // Any collision records the current target as LastHitPlayer, even when the collider
        // belongs to someone else.
        if (_target != null)
            _subSkill.LastHitPlayer = _target;
        if (_target != null && hitPlayer == _target)
        {
            // The next target is picked before the struck character's id is removed from
            // SkillTargetDic.
            SearchTarget(true);
            if (_subSkill.Ctrl.SkillComponent.SkillTargetDic.ContainsKey(hitPlayer.OwnerID))
                _subSkill.Ctrl.SkillComponent.SkillTargetDic.Remove(hitPlayer.OwnerID);
        }
    }

    public override void Action()
    {
        // Frozen outside MissionStart. The base Action is not called, so all movement is set in
        // this method.
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
        {
            return;
        }

        SetVelocity();
        Calcute();
        // There are three states. Flying without returning chases targets. Returning lerps back
        // onto the orbit until _flyBackTime has passed. Otherwise the effect sits on the orbit
        // position.
        if (!_hasFlyBack && _activeFly)
        {
            NormalFly();
        }
        else if (_hasFlyBack)
        {
            FlyAround();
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
            return;
        }
    }

    /// <summary>
    /// 搜索下一个目标
    /// </summary>
    protected void SearchTarget(bool firstTime)
    {
        // A random candidate is taken from the effect's position, and one equal to LastHitPlayer
        // is rejected here so the chain moves on.
        CharacterBaseCtrl t_CharacterBaseCtrl = SkillTools.GetSkillTarget_Random(_subSkill.Ctrl, _subSkill.Fx.transform.position, _subSkill.SkillTarget.TargetType, false);
        if (t_CharacterBaseCtrl != _subSkill.LastHitPlayer)
        {
            _target = t_CharacterBaseCtrl;
        }
        else
        {
            _target = null;
        }

        //有普通目标
        if (_target != null)
        {
            // Each new target's OwnerID is registered once, with the main skill id.
            if (!_subSkill.Ctrl.SkillComponent.SkillTargetDic.ContainsKey(_target.OwnerID))
            {
                _subSkill.Ctrl.SkillComponent.SkillTargetDic.Add(_target.OwnerID, _subSkill.MainSkillId);
            }
        }
        //查看有无target，有则不返回自己
        else if (SkillTools.GetSkillTargets(_subSkill.Ctrl, _subSkill.Fx.transform.position, _subSkill.SkillTarget.TargetType, 999, true).Length > 0)
        {
            // Reached when the first pick is empty or was LastHitPlayer but the query with the
            // last flag true still returns candidates. One other than LastHitPlayer is picked; if
            // none is found, the caster becomes the target and the bullet heads home.
            _target = SkillTools.GetSkillTarget_Random(_subSkill.Ctrl, _subSkill.Fx.transform.position, _subSkill.SkillTarget.TargetType, true, omit: new CharacterBaseCtrl[] { _subSkill.LastHitPlayer });
            if (_target == null)
            {
                _target = _subSkill.Ctrl;
            }
        }
        //都没有
        else
        {
            _target = null;
        }

        if (_target == null)
        {
            // With no target, the return lerp restarts from the current position.
            _curTime = 0;
            _startBackPos = _subSkill.Fx.transform.position;
        }
    }

    protected override void NormalFly()
    {
        if (_target != null)
        {
            SetBlateAngle(true);
            _subSkill.Fx.transform.LookAt(new Vector3(_target.SelfTrans.position.x, _subSkill.Fx.transform.position.y, _target.SelfTrans.position.z));

            if (!_target.HasDead)
            {
                // Height is ignored. At Speed 100 and a 0.02 s frame the effect moves 100 × 0.1 ×
                // 0.02 = 0.2 units.
                _dir = _target.SelfTrans.position - _subSkill.Fx.transform.position;
                _dir.y = 0;
                _subSkill.Fx.transform.position += _dir.normalized * Speed * 0.1f * UnityEngine.Time.deltaTime;
                // The distance uses _dir from before this frame's step. A squared distance under 2
                // (about 1.41 units) from the caster ends the chain and clears LastHitPlayer.
                if (_target == _subSkill.Ctrl && Vector3.SqrMagnitude(_dir) < 2f)
                {
                    _target = null;
                    _subSkill.LastHitPlayer = null;
                    _curTime = 0;
                    _startBackPos = _subSkill.Fx.transform.position;
                }
            }
            else
            {
                // A dead target is dropped and the return lerp restarts from here.
                _target = null;
                _curTime = 0;
                _startBackPos = _subSkill.Fx.transform.position;
            }
        }

        // After losing a target, the same frame searches again and drifts back toward the orbit
        // only when nothing is found.
        if (_target == null)
        {
            //寻找下一个目标 找不到目标继续dir设置
            SearchTarget(true);
            if (_target == null)
            {
                FlyAround();
            }
        }
    }

    public override void Fly(bool activeFly)
    {
        if (activeFly)
        {
            _hasFlyBack = false;
            _startBackPos = _subSkill.Fx.transform.position;
            _curTime = 0;
        }
        else if (_activeFly)
        {
            // Leaving fly mode forgets all registered targets and the last hit, starts the return
            // from the current position and restores _speed from the rune data of the main skill.
            _subSkill.Ctrl.SkillComponent.SkillTargetDic.Clear();
            _subSkill.LastHitPlayer = null;   //清除最后一个命中的player
            _hasFlyBack = true;
            _startBackPos = _subSkill.Fx.transform.position;
            _speed = BaseMgrSingleton<SkillTrigger.ParseSkillTxt>.Instance.GetRuneSkillData(SubSkill.MainSkillId).Speed;
        }
        _activeFly = activeFly;
        _curTime = 0;
    }

    protected void FlyAround()
    {
        _curTime += UnityEngine.Time.deltaTime;
        SetBlateAngle(false);
        if (_forward == -1)
        {
            _subSkill.Fx.transform.rotation = _fxRot;
        }
        else
        {
            _subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);
        }
        // Vector3.Lerp clamps t at 1, so once _flyBackTime has passed the effect sits on the orbit
        // point. The forward -1 side snaps its rotation instead of blending it.
        _subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
    }

    public override void End()
    {
        base.End();
        // Releases the fly and reset handlers as well as the collision handler added in this
        // constructor.
        _subSkill.Notify.release<Collider, Vector3, SkillCollider.OnTriggerType>(BEnum.GameEvent.SkillCollideEvent, WhenHit);
        _subSkill.Notify.release<bool>(BEnum.GameEvent.Skill_DirFly, Fly);
        _subSkill.Notify.release(BEnum.GameEvent.Skill_ChainReset, ResetPosition);
    }
}
