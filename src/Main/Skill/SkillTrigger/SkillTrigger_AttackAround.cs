/*
 * Flies the owner to a random point around the target player and then asks for the attack
 * animation. Start picks the target and the flight plan once. Each Action frame moves and turns
 * the owner until the flight time runs out, then broadcasts PlayAnim and ends. Only the
 * FlyToTarget state does anything here.
 */
using System;
using System.Linq;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_AttackAround : SkillTriggerBase
    {
        public enum KnightState
        {
            Sleep,
            SearchTarget,
            FlyToTarget,
            Attack,
        }

        protected CharacterBaseCtrl _target;
        protected KnightState _curState;
        protected Vector3 _stayOffset;

        protected float _flyTime;
        protected Vector3 _flyStartPos;
        protected Vector3 _flyEndPos;
        protected float _flyTotalTime = 1.0f;
        public SkillTrigger_AttackAround(int index, SubSkillBase subSkillBase,
            SkillTriggerConditionBase condition)
            : base(index, subSkillBase, condition)
        {

        }

        public override void Start()
        {
           
            base.Start();

            SearchTarget();

        }

        public override void Action()
        {
            base.Action();
            FlyToTarget();
        }

        //搜索
        protected void SearchTarget()
        {
            _target = RoomDataManager.instance.GetPlayerCtrl(_subSkill.SkillTarget.TargetId);
            // With no target the state stays Sleep, so this class neither moves the owner nor ends
            // the trigger.
            if (_target != null)
            {
                _curState = KnightState.FlyToTarget;

                _flyStartPos = _subSkill.Ctrl.SelfTrans.position;

                // Picks a random yaw around the target, at a distance of RandomTool.Range(4, 8)
                // plus the target's model radius. The integer Random.Range never returns 180.
                _stayOffset = (Quaternion.Euler(0, UnityEngine.Random.Range(-180, 180), 0)) * Vector3.forward * (RandomTool.Range(4, 8) + _target.ppData.ModelRadius);

                // KnifeSpeed_1 shortens the flight, with the factor held to at least 0.3: a roll
                // of 1.5 gives 1.2 s with 0.2, and 0.45 s with 0.9.
                _flyTotalTime = RandomTool.Range(1f, 2f) * Mathf.Max(0.3f, 1 - _subSkill.Ctrl.TotalAddition.Add.KnifeSpeed_1);
                // The end point is fixed now; later target moves only change the facing.
                _flyEndPos = _target.TranFx.position + _stayOffset;
            }
        }

        protected void FlyToTarget()
        {
            if (_curState == KnightState.FlyToTarget)
            {
                _flyTime += Time.deltaTime;
                // Lerp clamps t past 1, so the owner stays at the end point.
                _subSkill.Ctrl.SelfTrans.position = Vector3.Lerp(_flyStartPos, _flyEndPos, _flyTime / _flyTotalTime);
                Vector3 dir = _target.SelfTrans.position - _subSkill.Ctrl.SelfTrans.position;
                dir.y = 0;
                // The doubled factor lets the facing finish turning by half the flight time.
                _subSkill.Ctrl.SelfTrans.rotation = Quaternion.Lerp(_subSkill.Ctrl.SelfTrans.rotation, Quaternion.LookRotation(dir), _flyTime / _flyTotalTime * 2f);
                if (_flyTime >= _flyTotalTime)
                {
                    SubSkill.Notify.broadcast(SkillConst.SkillEvent_Notify , "PlayAnim");
                    End();
                }
            }
        }

    }
}
