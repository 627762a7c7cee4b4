/*
 * Raises the damage the owner takes by the buff value through BeDamageInCreaseValue, and holds
 * counted state 19 while active.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 受到的伤害增加
    public class BuffBeDamageInCrease : BuffPropertyBase
    {
        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.BeDamageInCreaseValue = _buffValue;
            _additionOnce.BeDamageInCreaseValue = _buffValue;

            // Raised on start and lowered on finish only while positive, so overlapping buffs keep
            // the state until the last one ends.
            _owner.playerStateNum[19]++;
            _owner.Base_RefreshState();

            base.StartLogic();
        }

        public override void Finish()
        {
            if (_owner.playerStateNum[19] > 0)
            {
                _owner.playerStateNum[19]--;
                _owner.Base_RefreshState();
            }

            base.Finish();
        }
    }
}
