/*
 * Grants the buff owner the skill named by ObjStr while the buff lasts: StartLogic adds it only on
 * the locally owned instance, with effectValue == 1 as its flag, and Finish removes it.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    public class BuffAddActiveSkill : BuffBase
    {
        public override void StartLogic()
        {
            base.StartLogic();

            if (GCenter.Pun.GCenterNetwork.IsMine)
            {
                (_owner as PlayerCtrl).SkillComponent.AddSkill(_info.ObjStr, _info.effectValue == 1);
            }
        }

        public override void Finish()
        {
            (_owner as PlayerCtrl).SkillComponent.RemoveSkill(_info.ObjStr);
            base.Finish();
        }
    }
}
