/*
 * Raises state counter 15 and refreshes state while the buff lasts. While the owner is alive, each
 * interval turns it around the vertical axis by 720 times Time.deltaTime degrees.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 龙卷：被卷住原地打转，不能移动和攻击
    public class BuffTornado : BuffBase
    {
        private const float RotateSpeed = 720f;

        public override void StartLogic()
        {
            _owner.playerStateNum[15]++;
            _owner.Base_RefreshState();
            base.StartLogic();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
            if (!_owner.HasDead)
            {
                _owner.SelfTrans.Rotate(Vector3.up * RotateSpeed * Time.deltaTime);
            }
        }

        public override void Finish()
        {
            // The guard stops the counter going negative if Finish runs more than once.
            if (_owner.playerStateNum[15] > 0)
            {
                _owner.playerStateNum[15]--;
                _owner.Base_RefreshState();
            }
            base.Finish();
        }
    }
}
