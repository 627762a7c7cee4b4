/*
 * Grants the passive skill named by ObjStr for the buff's lifetime. The skill is added with flag
 * false only on the locally owned instance, and Finish removes it from the owner's skill
 * component.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffAddPassiveSkill : BuffBase
    {
        public override void StartLogic()
        {
            base.StartLogic();

            if (GCenter.Pun.GCenterNetwork.IsMine)
            {
                (_owner as PlayerCtrl).SkillComponent.AddSkill(_info.ObjStr, false);
            }
        }

        public override void Finish()
        {
            (_owner as PlayerCtrl).SkillComponent.RemoveSkill(_info.ObjStr);
            base.Finish();
        }
    }
}
