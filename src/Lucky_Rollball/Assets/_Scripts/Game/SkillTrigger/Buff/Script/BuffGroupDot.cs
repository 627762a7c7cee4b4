/*
 * Counts state 25 while active. On finish, the master client damages every living character on the
 * owner's side within effectDis of the owner by the buff value, rounded up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffGroupDot : BuffBase
    {
        public override void StartLogic()
        {
            _owner.playerStateNum[25]++;
            base.StartLogic();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
        }

        public override void Finish()
        {
            base.Finish();
            if (GCenter.Pun.GCenterNetwork.IsMasterClient)
            {
                List<PlayerPrivateData> list = RoomDataManager.instance.GetAllPlayerData();
                for (int i = 0, length = list.Count; i < length; i++)
                {
                    CharacterBaseCtrl ctrl = list[i].BaseCtrl;

                    if (ctrl == null)
                        continue;

                    if (ctrl.HasDead)
                        continue;

                    if (ctrl.SideID != _owner.SideID)
                        continue;

                    // Squared distances avoid a square root; effectDis 3 covers anyone within 9
                    // squared units.
                    if (Vector3.SqrMagnitude(_owner.transform.position - ctrl.transform.position) >
                        _info.effectDis * _info.effectDis)
                        continue;

                    // With no attacker, nobody is damaged.
                    if (_atker == null)
                        continue;

                    ctrl.OnDamage(Mathf.CeilToInt(_buffValue), _info.shoterID, new List<SkillEffect>());
                }
            }

            // The decrement runs on every client after the damage pass.
            _owner.playerStateNum[25]--;
        }
    }
}
