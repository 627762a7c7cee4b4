/*
 * Gives attack and KnifeSpeed_1 bonuses that grow as the owner loses health, recomputed on each
 * interval tick.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffBloodRage : BuffPropertyBase
    {
        public override void StartLogic()
        {
            _curSuperpositionCount = 1;
            RefreshTime();
            FxInit();
            // Created empty, so the bonus stays zero until the first interval tick fills it.
            _addition = new BufferAddition();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();

            // Removed without recalculating; AddProperty then recalculates once with the new
            // values.
            _owner.TotalAddition.RemoveProperty(_addition, false);
            // Missing-health fraction times the buff value. Max 100, health 40 and value 0.5 give
            // (60 / 100) * 0.5 = 0.3.
            float add = (_owner.MaxHealth - _owner.Health) * 1f / _owner.MaxHealth * 1f * _buffValue;
            _addition.AddAttack = add;
            _addition.KnifeSpeed_1 = add;
            _owner.TotalAddition.AddProperty(_addition);
        }

        public override void RefreshSuperposition()
        {
            base.RefreshSuperposition();
        }
    }
}
