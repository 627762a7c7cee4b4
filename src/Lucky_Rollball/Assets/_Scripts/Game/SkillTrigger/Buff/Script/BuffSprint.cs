/*
 * Each interval, moves the owner along its start facing, flattened to the horizontal, by the buff
 * value times Time.deltaTime. The buff ends when the owner dies or when a sphere cast at the next
 * position hits one of the masked layers. Start raises state counter 7, and Finish lowers it
 * without going below 0.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 冲刺：沿冲刺开始时的朝向以 buff 值的速度前冲，撞墙停下
    public class BuffSprint : BuffBase
    {
        protected Vector3 _dir;

        public override void StartLogic()
        {
            _owner.playerStateNum[7]++;
            _dir = _owner.SelfTrans.forward;
            _dir.y = 0f;
            _dir = _dir.normalized;
            base.StartLogic();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
            if (_owner.HasDead)
            {
                Finish();
                return;
            }
            Vector3 move = _dir * _buffValue * Time.deltaTime;
            // The cast starts 30 above the next position and runs 30 down, so it tests that whole
            // column with radius ModelRadius plus 0.5.
            if (Physics.SphereCast(new Ray(_owner.transform.position + move + new Vector3(0f, 30f, 0f), Vector3.down), _owner.ppData.ModelRadius + 0.5f, 30f, 74752))
            {
                Finish();
                return;
            }
            _owner.Move(move);
        }

        public override void Finish()
        {
            if (_owner.playerStateNum[7] > 0)
            {
                _owner.playerStateNum[7]--;
            }
            base.Finish();
        }
    }
}
