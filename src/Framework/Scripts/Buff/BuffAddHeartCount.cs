/*
 * One-shot heal buff. It adds _buffValue health, first raising max health by the same amount when
 * the owner is at full health. It then broadcasts a remaining-HP trigger notification with the
 * owner's id and position and finishes at once.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffAddHeartCount : BuffBase
    {
        public static int AddHeartCount;

        public override void StartLogic()
        {
            base.StartLogic();

            if (_owner.ppData.playerMaxHealth == _owner.Health)//若满血则同时加多一颗心
            {
                _owner.ppData.playerMaxHealth += (int)_buffValue;
                _owner.Base_AddBlood((int)_buffValue, false);
            }
            else _owner.Base_AddBlood((int)_buffValue, false);

            _owner.Notify.broadcast(GNotify.NotifyId.ApplySkill_CommonTiggerHp, ConditionType.RemainHp,
                new PassiveItemParam(new string[] { _owner.OwnerID }, _owner.OwnerID, _owner.SelfTrans.position));

            Finish();
        }
    }
}
