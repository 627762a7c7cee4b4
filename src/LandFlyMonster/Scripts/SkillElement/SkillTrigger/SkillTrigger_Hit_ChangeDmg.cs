/*
 * Hit trigger whose damage switches on and off with the AddBuffForShield notification on its
 * sub-skill, which is subscribed in the constructor.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_Hit_ChangeDmg : SkillTrigger_Hit
    {
        float _backupDmg;

        float _addDmg;
        public SkillTrigger_Hit_ChangeDmg(int index, SubSkillBase subSkill,
                    SkillTriggerConditionBase condition, DamageType damageType,
                    float damage, int hitCount,
                    string hitKey, SkillEffect[] buffs, string hitSound,float addDmg = 2f)
                     : base(index, subSkill, condition, damageType,
                    damage, hitCount, hitKey, buffs, hitSound, BodyBips.BodyEffectRoot)
        {
            _backupDmg = damage;
            _addDmg = addDmg;
            _subSkill.Notify.add<bool>(GNotify.NotifyId.AddBuffForShield, ChangeDmg);
        }

        /// <summary>
        /// Scaling always starts from the value saved in the constructor, so repeated true events
        /// do not compound. Damage 10 with addDmg 2 gives 20, and false returns it to 10.
        /// </summary>
        void ChangeDmg(bool active)
        {
            if (active)
                _damage = _backupDmg * _addDmg;
            else
                _damage = _backupDmg;
            
        }

        /// <summary>
        /// Adds nothing to the base calculation.
        /// </summary>
        protected override void CalculateDamage(ref Vector3 pos)
        {
           //伤害
            base.CalculateDamage(ref pos);
        }
    }
}
