/*
 * Keeps one character's list of active BufferAddition entries and their combined result in Add.
 * AddProperty and RemoveProperty change the list and rebuild the sum from scratch: reset to
 * neutral defaults, add each entry with the + operator, then clamp three fields. A caller that
 * swaps an entry passes calculate false on removal so that the following AddProperty does the only
 * recomputation. Clear drops every entry and leaves Add at the defaults.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BufferTotalAddition
    {
        /// <summary>
        /// Holds the combined total that Add exposes; it is rebuilt on every recalculation.
        /// </summary>
        private BufferAddition _add = new BufferAddition();

        public BufferAddition Add => _add;

        private List<BufferAddition> _list = new List<BufferAddition>();

        public BufferTotalAddition()
        {
            Reset();
        }

        public void AddProperty(BufferAddition buffer)
        {
            // The same object can be added more than once, and each copy then counts in the total.
            _list.Add(buffer);
            Caculate();
        }

        public void RemoveProperty(BufferAddition buffer, bool calculate = true)
        {
            // Removes only the first entry that compares equal. An entry not in the list changes
            // nothing except for the optional recalculation.
            for (int i = 0, length = _list.Count; i < length; i++)
            {
                if (_list[i] == buffer)
                {
                    _list.RemoveAt(i);
                    break;
                }
            }

            if (calculate)
            {
                Caculate();
            }
        }

        public void Clear()
        {
            Reset();
            _list.Clear();
        }

        private void Caculate()
        {
            int length = _list.Count;
            // Reset runs first so that the total is rebuilt from the defaults instead of piling
            // onto the last result.
            Reset();

            for (int i = 0; i < length; i++)
            {
                BufferAddition buff = _list[i];
                _add += buff;
            }

            // The clamps apply only to the total: speed 0.1–10, damage reduction 0–1.5 and skill
            // critical 0–0.25. Two critical entries of 0.2 therefore yield 0.25, not 0.4.
            _add.PlayerSpeedPer = Mathf.Clamp(_add.PlayerSpeedPer, 0.1f, 10);
            _add.DamageReductionValue = Mathf.Clamp(_add.DamageReductionValue, 0, 1.5f);
            _add.SkillCriticalPer = Mathf.Clamp(_add.SkillCriticalPer, 0, 0.25f);
        }

        private void Reset()
        {
            _add.SkillCd = 0;
            // The speed multiplier starts at 1, while every other field starts at 0; entries add
            // onto these bases.
            _add.PlayerSpeedPer = 1;
            _add.PlayerHpPer = 0;
            _add.SkillDamagePer = 0;
            _add.DamageReductionValue = 0;
            _add.BeDamageInCreaseValue = 0;
            _add.DamageByDebuff = 0;
            _add.DamageByHealth = 0;
            _add.SkillCriticalPer = 0;
            _add.SuckBlood = 0;
            _add.ReflectDamage = 0;
            _add.ExpSpeed = 0;
            _add.AddSkillSize = 0;
            _add.AddSkillRange = 0;
            _add.AddSkillSpeed = 0;
            _add.AddSkillThrust = 0;
            _add.AddSkillDamage = 0;
            _add.KnifeSpeed_1 = 0;
            _add.KnifeRadius_1 = 0;
            _add.KnifeRadius_2 = 0;
            _add.AddAttack = 0;
            _add.GoldPer = 0;
            _add.DefensePer = 0;
            _add.MissionCompeleteRecoverHpPer = 0;
        }
    }
}
