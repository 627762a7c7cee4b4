/*
 * Deals a single hit of damage when the timer runs out instead of ticking, and shows its effect
 * object only at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 持续伤害
    public class BuffDelayDamage : BuffBase
    {
        public override void StartLogic()
        {
            _curSuperpositionCount = 1;
            RefreshTime();
        }
        /// <summary>
        /// Replaces base Finish entirely. The hit and effect happen only while the owner is alive;
        /// the buff is then removed without calling FxOver.
        /// </summary>
        public override void Finish()
        {
            if(!_owner.HasDead&&_owner.Health>0)
            {
                FxInit();
                _owner.OnDamage(Mathf.CeilToInt(FightTools.GetDamage(_info.damageType, _atker, _owner, _buffValue)), _info.shoterID, new List<SkillEffect>());
            }    

            _isOver = true;
            _owner.BuffManager.RemoveBuff(this);
        }
    }
}
