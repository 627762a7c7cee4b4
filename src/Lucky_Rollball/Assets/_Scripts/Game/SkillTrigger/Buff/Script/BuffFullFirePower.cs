/*
 * On the IsMine client, registers the buff value as a passive skill id through an RPC and hides
 * both weapon rings' effects; Finish removes that id and shows the rings again before base
 * cleanup. The owner must be a PlayerCtrl with a SkillComponent_Normal for the casts to succeed.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 收益外圈内圈武器技能
    public class BuffFullFirePower : BuffBase
    {
        public override void StartLogic()
        {
            base.StartLogic();
            if(GCenter.Pun.GCenterNetwork.IsMine)
            {
                ((PlayerCtrl) _owner).RPC_SetPassiveSkillIdList(_buffValue.ToString());
                ((SkillComponent_Normal) _owner.SkillComponent).Around_Outside.ActiveFx(false);
                ((SkillComponent_Normal) _owner.SkillComponent).Around_Inside.ActiveFx(false);
            }
        }

        public override void Finish()
        {
            if(GCenter.Pun.GCenterNetwork.IsMine)
            {
                ((PlayerCtrl) _owner).RPC_RemovePassiveSkillById(_buffValue.ToString());
                ((SkillComponent_Normal) _owner.SkillComponent).Around_Outside.ActiveFx(true);
                ((SkillComponent_Normal) _owner.SkillComponent).Around_Inside.ActiveFx(true);
            }

            base.Finish();
        }
    }
}
