/*
 * Swaps the horizontal positions of the attacker and the owner, each keeping its own height, only
 * on the client where IsMine holds.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffExchangePosition : BuffBase
    {
        /// <summary>
        /// base.StartLogic is not called, so no stack count, end time or effect object is set.
        /// </summary>
        public override void StartLogic()
        {
            // Both positions are read before either moves, so the second assignment uses the
            // original location.
            Vector3 vector3_atker = _atker.transform.position;
            Vector3 vector3_owner = _owner.transform.position;
            if (GCenter.Pun.GCenterNetwork.IsMine)
            {
                _atker.transform.position = new Vector3(vector3_owner.x, vector3_atker.y, vector3_owner.z);
            }

            if (GCenter.Pun.GCenterNetwork.IsMine)
            {
                _owner.transform.position = new Vector3(vector3_atker.x, vector3_owner.y, vector3_atker.z);
            }
        }
    }
}
