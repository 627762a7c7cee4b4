/*
 * Lowers damage taken by adding the buff value to DamageReductionValue, which the combined total
 * clamps to 0–1.5, and counts state 14 while active.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 减少伤害
    public class BuffDamageReduction : BuffPropertyBase
    {
        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.DamageReductionValue = _buffValue;
            _additionOnce.DamageReductionValue = _buffValue;

            _owner.playerStateNum[14]++;
            _owner.Base_RefreshState();

            base.StartLogic();
        }

        public override void Finish()
        {
            // Lowered only while positive, so an extra Finish cannot push the counter below zero.
            if (_owner.playerStateNum[14] > 0)
            {
                _owner.playerStateNum[14]--;
                _owner.Base_RefreshState();
            }

            base.Finish();
        }
    }
}
