/*
 * Stacking attack buff that keeps two BufferAddition values: _addition, the total currently
 * applied to the owner, and _additionOnce, a single stack worth _buffValue.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffAddAttack : BuffPropertyBase
    {
        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.AddAttack = _buffValue;
            _additionOnce.AddAttack = _addition.AddAttack;
            base.StartLogic();
        }

        /// <summary>
        /// Below SuperpositionMax, the old total in TotalAddition is swapped for one that is a
        /// stack larger, so with _buffValue 5 the total goes 5, 10, 15. At the cap only the
        /// duration is refreshed.
        /// </summary>
        public override void RefreshSuperposition()
        {
            if (_curSuperpositionCount < Info.SuperpositionMax)
            {
                _additionOnce.AddAttack = _buffValue;//攻击

                _curSuperpositionCount++;

                _owner.TotalAddition.RemoveProperty(_addition, false);

                _addition = _addition + _additionOnce;

                _owner.TotalAddition.AddProperty(_addition);

            }

            RefreshTime();
        }

        public override void Finish()
        {
            base.Finish();
        }
    }
}
