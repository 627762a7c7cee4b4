/*
 * Listens for hit events on the sub-skill's notify channel between Start and End. On a hit whose
 * collider has a CharacterBaseCtrl, it parents a pooled effect above that character's Hp
 * transform. It then broadcasts OnApplySkillAction and ends.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTrigger_SetUITab : SkillTriggerBase
    {
        /// <summary>
        /// Holds only the most recently fetched effect and is overwritten on each hit.
        /// </summary>
        protected GameObject _fx;

        /// <summary>
        /// Pool key for the effect; it is not assigned in this class.
        /// </summary>
        protected string _fxName;

        public SkillTrigger_SetUITab(int index, SubSkillBase subSkillBase,
                                 SkillTriggerConditionBase condition)
                                     : base(index, subSkillBase, condition)
        {

        }


        public override void Start()
        {
            base.Start();
            SubSkill.Notify.add<Collider, Vector3, SkillCollider.OnTriggerType>(GNotify.NotifyId.HitTarget, ReceiveHit);
        }

        public override void End()
        {
            base.End();
            // Must use the same type arguments and handler as in Start, or the subscription stays.
            SubSkill.Notify.release<Collider, Vector3, SkillCollider.OnTriggerType>(GNotify.NotifyId.HitTarget, ReceiveHit);
        }

        protected virtual void ReceiveHit(Collider collider, Vector3 hitPoint, SkillCollider.OnTriggerType type)
        {
            CharacterBaseCtrl playerCtrl = collider.GetComponent<CharacterBaseCtrl>();

            if (playerCtrl != null)
            {
                _fx = GamePool.instance.GetGO(_fxName, true, GamePool.PoolType.Effect);
                _fx.transform.parent = playerCtrl.Hp.transform;
                // Places the effect 0.3 units up in the Hp transform's local space.
                _fx.transform.localPosition = Vector3.up * 0.3f;
            }

            // Broadcast happens even when the collider had no CharacterBaseCtrl.
            SubSkill.Notify.broadcast<bool>(GNotify.NotifyId.OnApplySkillAction, true);
            // Ending unsubscribes, so only the first hit is handled.
            End();
        }
    }
}
