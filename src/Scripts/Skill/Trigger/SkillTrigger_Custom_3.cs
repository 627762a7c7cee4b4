/*
 * Runs a knight effect that, while launched, picks a random target, flies to a spot near it, fires
 * a laser skill and then searches again. KnightState holds the phase. Action calls SearchTarget,
 * FlyToTarget and Attack in that order each frame, and each acts only in its own state, so a state
 * change can reach the next call in the same frame. Losing the target eases the knight toward its
 * orbit point. Fly with false puts it to sleep and starts a return.
 */
using UnityEngine;
using DG.Tweening;

// 骑士的系统
public class SkillTrigger_PlayAround_KnightSys : SkillTrigger_PlayAround_Fly
{
    protected CharacterBaseCtrl _target;
    protected KnightState _curState;
    protected Vector3 _stayOffser;
    protected float _flyTime;
    protected float _attackTime;
    /// <summary>
    /// Duration of the flight to the target; rolled again for each new target in SearchTarget.
    /// </summary>
    protected float _flyTotalTime = 0.3f;
    /// <summary>
    /// Time the knight stays on a target after firing. It is recomputed from the knife speed bonus
    /// after each attack, so only the first attack uses 0.25 s.
    /// </summary>
    protected float _attackTotalTime = 0.25f;
    protected Vector3 _flyStartPos;
    protected Vector3 _flyEndPos;
    protected GameObject _laserFx;
    public enum KnightState
    {
        Sleep,
        SearchTarget,
        FlyToTarget,
        Attack,
    }

    public SkillTrigger_PlayAround_KnightSys(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition, float speed, float radius, float startAngle, int forward, BodyBips bodyBip, float angleOffset = -20, bool hide = true)
		: base(index, subSkillBase, condition, speed, radius, startAngle, forward, bodyBip, angleOffset, hide) 
	{

	}

    public override void Start()
    {
        base.Start();
        _laserFx = _subSkill.Fx.GetComponent<SkillCollider_KnightSys>().LaserFx;
    }

    public override void Action()
    {
        if (GameModeManager.Instance.GameMode.ModeState1 != GameModeBase.ModeState.MissionStart)
            return;
        SetVelocity();
        Calcute();
        if (!_hasFlyBack && _activeFly)
        {
            SearchTarget();
            // On the first frame without a live target the knight enters SearchTarget, records its
            // position, hides the laser and restores its Root and collider. Later frames ease it
            // toward the orbit with FlyAround while SearchTarget keeps trying each frame.
            if (!_target || _target.HasDead)
            {
                if(_curState != KnightState.SearchTarget)
                {
                    _curState = KnightState.SearchTarget;
                    _curTime = 0;
                    _startBackPos = _subSkill.Fx.transform.position;
                    SetBlateAngle(false);
                    _subSkill.Fx.GetComponent<SkillCollider_KnightSys>().LaserFx.SetActive(false);
                    _subSkill.Fx.GetComponent<SkillCollider_KnightSys>().Root.SetActive(true);
                    _subSkill.Fx.GetComponent<Collider>().enabled = true;
                }
                else
                    FlyAround();
            }
            else
            {
                SetBlateAngle(true);
                FlyToTarget();
                Attack();
            }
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
        }
    }

    public override void Fly(bool activeFly)
    {
        if (activeFly)
        {
            ChangeAttitude(2);
            _startBackPos = _subSkill.Fx.transform.position;
        }
        else if(_activeFly)
        {
            ChangeAttitude(1);
            _hasFlyBack = true;
            _startBackPos = _subSkill.Fx.transform.position;
        }
        _activeFly = activeFly;
        // _curTime restarts only when a target exists; otherwise it keeps its value.
        if (_target != null)
        {
            _curTime = 0;
        }
    }

    /// <summary>
    /// State 1 puts the knight to sleep with Root shown, collider on, and the laser hidden and
    /// collapsed to zero depth. State 2 only starts searching. Other values change nothing.
    /// </summary>
    public void ChangeAttitude(int state)
    {
        if (state == 1)
        {
            _subSkill.Fx.GetComponent<SkillCollider_KnightSys>().Root.SetActive(true);
            _subSkill.Fx.GetComponent<Collider>().enabled = true;
            _curState = KnightState.Sleep;
            _laserFx.SetActive(false);
            _laserFx.transform.localScale = new Vector3(1, 1, 0);
        }
        else if (state == 2)
        {
            _curState = KnightState.SearchTarget;
        }
    }

    protected void SearchTarget()
    {
        if (_curState == KnightState.SearchTarget)
        {
            _attackTime = 0;
            _flyTime = 0;
            _laserFx.SetActive(false);
            _laserFx.transform.localScale = new Vector3(1, 1, 0);
            _target = SkillTools.GetSkillTarget_Random(_subSkill.Ctrl, _subSkill.Ctrl.SelfTrans.position, _subSkill.SkillTarget.TargetType,true);
            if (_target != null)
            {
                _curState = KnightState.FlyToTarget;
                _flyStartPos = _subSkill.Fx.transform.position;
                // The hover spot uses a yaw from Random.Range(-180, 180) in whole degrees, at a
                // distance of RandomTool.Range(4, 8) plus the target's model radius.
                _stayOffser = Quaternion.Euler(0, Random.Range(-180,180), 0) * Vector3.forward * (RandomTool.Range(4,8) + _target.ppData.ModelRadius);
                // Flight time shrinks with KnifeSpeed_1 but never below 30% of the roll. Bonus 0.2
                // with a roll of 0.5 gives 0.4 s, and any bonus of 0.7 or more gives the 0.3
                // factor.
                _flyTotalTime = RandomTool.Range(0.3f,0.8f) * Mathf.Max(0.3f, 1 - _subSkill.Ctrl.TotalAddition.Add.KnifeSpeed_1);
                _subSkill.Fx.GetComponent<SkillCollider_KnightSys>().Root.SetActive(false);
                _subSkill.Fx.GetComponent<Collider>().enabled = false;
                SetBlateAngle(true);
            }
        }
    }

    protected void FlyToTarget()
    {
        if (_curState == KnightState.FlyToTarget)
        {
            _flyTime += Time.deltaTime;
            // The end point is recomputed each frame, so the flight follows a moving target.
            _flyEndPos = _target.TranFx.position + _stayOffser;
            _subSkill.Fx.transform.position = Vector3.Lerp(_flyStartPos, _flyEndPos, _flyTime / _flyTotalTime);
            Vector3 toto = _target.SelfTrans.position - _subSkill.Fx.transform.position;
            toto.y = 0;
            // The rotation blend uses twice the flight fraction, so the knight finishes turning
            // toward -toto, facing away from the target, halfway through the flight.
            _subSkill.Fx.transform.rotation = Quaternion.Lerp(_subSkill.Fx.transform.rotation, Quaternion.LookRotation(-toto), _flyTime / _flyTotalTime *2);
            if (_flyTime >= _flyTotalTime)
            {
                _curState = KnightState.Attack;
                _laserFx.SetActive(true);
            }
        }
    }
    protected void FlyAround()
    {
        _curTime += Time.deltaTime;
        SetBlateAngle(false);
        if (_forward == -1)
            _subSkill.Fx.transform.rotation = _fxRot;
        else
            _subSkill.Fx.transform.rotation =Quaternion.Lerp (_subSkill.Fx.transform.rotation, _fxRot, _curTime / _flyBackTime);

        _subSkill.Fx.transform.position = Vector3.Lerp(_startBackPos, _calculatePos, _curTime / _flyBackTime);
    }
    protected void Attack()
    {
        if (_curState == KnightState.Attack)
        {
            _flyEndPos = _target.TranFx.position + _stayOffser;
            _subSkill.Fx.transform.position = _flyEndPos;
            _subSkill.Fx.transform.transform.LookAt(new Vector3(_target.SelfTrans.position.x, _subSkill.Fx.transform.position.y, _target.SelfTrans.position.z));
            // The skill is broadcast only on the first frame of an attack, while _attackTime is
            // still 0, aimed at the target's OwnerID.
            if (_attackTime == 0)
            {
                SkillTarget targetNew = new SkillTarget();
                targetNew.StartPos = _subSkill.Fx.GetComponent<SkillCollider_KnightSys>().LaserFx.transform.position;
                targetNew.StartEuler = _subSkill.Fx.transform.eulerAngles;
                targetNew.RelativeEuler = true;
                targetNew.TargetId = _target.OwnerID;
                targetNew.TargetType = SkillTargetEnum.Enemy;
                //参数skillId,目标类型，位置
                _subSkill.Ctrl.Notify.broadcast<string, SkillTarget,int>((ushort)PlayerSection.CreateSkill, "20000052", targetNew,1);
            }
            _attackTime += Time.deltaTime;
            if (_attackTime >= _attackTotalTime)
            {
                _curState = KnightState.SearchTarget;
                // Example: KnifeSpeed_1 0.5 gives 0.25 * 0.5 = 0.125 s for the next attack.
                _attackTotalTime = 0.25f * Mathf.Max(0.3f,1 - _subSkill.Ctrl.TotalAddition.Add.KnifeSpeed_1);
            }
        }
    }

    public override void End()
    {
        base.End();
        _subSkill.Notify.release<bool>((ushort)SectionEnum.NormalKnightTime, Fly);
        _subSkill.Notify.release((ushort)SectionEnum.ResetPos, ResetPosition);
    }
}
