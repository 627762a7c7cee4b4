/*
 * Hit trigger that remembers the characters it hits. When it ends, it removes from each one still
 * alive every buff type listed in _buffList.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_Hit_RemoveTargetBuff : SkillTrigger_Hit
    {
        /// <summary>
        /// Keeps one entry per hit, so a character hit twice appears twice and has the removal
        /// repeated at End.
        /// </summary>
        List<CharacterBaseCtrl> _list = new List<CharacterBaseCtrl>();

        public SkillTrigger_Hit_RemoveTargetBuff(int index, SubSkillBase subSkill,
                   SkillTriggerConditionBase condition, DamageType damageType,
                   float damage, int hitCount,
                   string hitFxName, SkillEffect[] buffList, string hitSound)
                    : base(index, subSkill, condition, damageType,
                   damage, hitCount, hitFxName, buffList, hitSound, BodyBips.BodyEffectRoot)
        {
        }

        protected override void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
        {
            base.ReceiveHit(collider, hitPoint, type);
            AddHitList();
        }

        void AddHitList()
        {
            // Skips hits where no character was resolved and hits on dead targets.
            if (_target != null && !_target.HasDead)
            {
                _list.Add(_target);
            }
        }

        /// <summary>
        /// Runs the base End first, then removes by effect type. Null targets, targets that died
        /// since the hit and null buff entries are skipped.
        /// </summary>
        public override void End()
        {
            base.End();

            int count = _list.Count;

            for (int i = 0; i < count; i++)
            {
                CharacterBaseCtrl _c = _list[i];
                if (_c != null && !_c.HasDead)
                {
                    int length = _buffList.Length;
                    for (int j = 0; j < length; j++)
                    {
                        if (_buffList[j] != null)
                        {
                            _c.BuffManager.RemoveBuffByType(_buffList[j].effectType);
                        }
                    }
                }
            }
        }
    }
}
