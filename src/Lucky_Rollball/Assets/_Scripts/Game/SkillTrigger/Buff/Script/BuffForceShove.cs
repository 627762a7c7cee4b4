/*
 * Pushes the owner one step sideways relative to the attacker during StartLogic and then finishes
 * at once, setting state flag 3 for that span.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffForceShove : BuffBase
    {
        protected Vector3 dirV3 = Vector3.zero;
        protected Vector3 v1 = Vector3.zero;

        public override void StartLogic()
        {
            base.StartLogic();
            _owner.playerStateNum[3] = 1;
            _owner.Base_RefreshState();
            // Direction from the owner to the attacker, rotated -90 degrees about the vertical
            // axis and scaled by the effect value.
            v1 = _info.effectValue * (Quaternion.Euler(0f, -90f, 0f) *
                                      (_atker.transform.position - _owner.transform.position).normalized);
            Push();
            Finish();
        }

        /// <summary>
        /// Empty override, so interval ticks do nothing.
        /// </summary>
        public override void IntervalTrigger()
        {
            
        }

        public override void Finish()
        {
            base.Finish();
            // Flag 3 is set and cleared rather than counted, so it returns to 0 even when shoves
            // overlap.
            if (_owner.playerStateNum[3] > 0)
            {
                _owner.playerStateNum[3] = 0;
                _owner.Base_RefreshState();
            }
        }

        private void Push()
        {
            if (!_owner.HasDead)
            {
                // Subtracting the owner's current velocity before normalizing bends the push
                // against existing motion. The step is 7 × fixedDeltaTime, which is 0.14 at 0.02.
                Vector3 v3_dirstill = _owner.ppData.MoveSpeed * _owner.MoveForward;
                dirV3 = (v1 - v3_dirstill).normalized;
                Vector3 targetDirMove = dirV3 * 7f * Time.fixedDeltaTime;
                targetDirMove.y = 0;
                // While state 20 is set, the owner is not moved.
                if (_owner.playerStateNum[20] <= 0)
                {
                    Vector3 monsterNextPoint = _owner.transform.position + targetDirMove;
                    // An unwalkable next point ends the buff before any movement.
                    if (!AstarPath.active.GetNearest(monsterNextPoint).node.Walkable)
                    {
                        Finish();
                        return;
                    }

                    _owner.Move(targetDirMove);
                }
            }
            else
            {
                Finish();
            }
        }
    }
}
