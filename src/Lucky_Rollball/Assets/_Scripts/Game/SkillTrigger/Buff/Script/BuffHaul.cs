/*
 * Drags the owner toward the effect's target point at buff-value units per second on each interval
 * tick while holding flag 11, and stops early at walls on layers 10, 13 or 16.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffHaul : BuffBase
    {
        private Vector3 _targetPos;
        private RaycastHit _hit;
        private Vector3 _dir;

        public override void StartLogic()
        {
            base.StartLogic();
            // Starts only if the owner can move or state 20 is set; otherwise it finishes at once.
            if (_owner.CanMove || _owner.playerStateNum[20] > 0)
            {
                _owner.playerStateNum[11] = 1;
                _targetPos = _info.targetPos;
                // The target height is matched to the owner so that the drag stays horizontal.
                _targetPos.y = _owner.transform.position.y;
            }
            else
            {
                Finish();
            }
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
            // A zero target point counts as no target, and the owner is not moved.
            if (_targetPos != Vector3.zero && !_owner.HasDead)
            {
                _dir = (_targetPos - _owner.transform.position).normalized;
                _dir.y = 0;
                Vector3 originPos = _owner.transform.position + _dir * _buffValue * Time.deltaTime;

                // Casts one unit ahead. On a hit the owner is placed one unit short of the hit
                // point and the haul ends.
                if (Physics.Raycast(new Ray(_owner.transform.position, _dir), out _hit, 1,
                    (1 << 10) | (1 << 13) | (1 << 16)))
                {
                    _owner.transform.position = _hit.point - _dir * 1;
                    Finish();
                }
                else
                {
                    // Snaps to the target once it is within one more step. Speed 10 at 0.02 s
                    // gives 0.2, so a next position within 0.2 of the target ends the haul there.
                    if (Vector3.Distance(originPos, _targetPos) < _buffValue * Time.deltaTime)
                    {
                        _owner.transform.position = _targetPos;
                        Finish();
                    }
                    else
                    {
                        _owner.transform.position = originPos;
                    }
                }
            }
        }

        public override void Finish()
        {
            if (_owner.playerStateNum[11] > 0)
            {
                _owner.playerStateNum[11] = 0;
            }

            base.Finish();
        }
    }
}
