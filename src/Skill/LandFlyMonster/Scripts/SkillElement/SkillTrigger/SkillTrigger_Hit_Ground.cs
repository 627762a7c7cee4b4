/*
 * Hit trigger that replaces the base hit handling. Every hit resolves the target and applies
 * damage and hit counting, and the first contact with the ground layer also shows the hit effect
 * and announces it.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_Hit_Ground : SkillTrigger_Hit
    {
        bool _hasHitGround;

        public SkillTrigger_Hit_Ground(int index, SubSkillBase subSkill,
                   SkillTriggerConditionBase condition, DamageType damageType,
                   float damage, int hitCount,
                   string hitFxName, SkillEffect[] buffList, string hitSound)
                    : base(index, subSkill, condition, damageType,
                   damage, hitCount, hitFxName, buffList, hitSound, BodyBips.BodyEffectRoot)
        {

        }

        protected override void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
        {
            _target = collider.GetComponent<CharacterBaseCtrl>();

            Vector3 pos = Vector3.zero;

            // _hasHitGround limits the ground effect and the OnApplySkillAction broadcast to a
            // single time per trigger, however many ground colliders are touched.
            if (!_hasHitGround && collider.gameObject.layer == ConstDefine.Layer_Ground)
            {
                _hasHitGround =true;
                ShowHitFx(hitPoint);
                SubSkill.Notify.broadcast<bool>(GNotify.NotifyId.OnApplySkillAction, true);
            }

            // pos stays Vector3.zero unless CalculateDamage changes it through ref, and
            // SetHitCount receives that value.
            CalculateDamage(ref pos);

            SetHitCount(pos);
        }
    }
}
