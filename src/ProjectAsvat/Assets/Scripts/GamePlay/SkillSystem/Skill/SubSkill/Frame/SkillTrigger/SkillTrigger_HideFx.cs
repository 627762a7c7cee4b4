/*
 * When the trigger starts, hides the effect's visual root for any controller that is not on the
 * local player's side, so it stays visible only to that side.
 */
using UnityEngine;

public class SkillTrigger_HideFx : SkillTrigger.SkillTriggerBase
{
    public SkillTrigger_HideFx(int index, SubSkillBase subSkillBase, SkillTrigger.SkillTriggerConditionBase condition)
        : base(index, subSkillBase, condition)
    {
    }

    public override void Start()
    {
        base.Start();
        if (_subSkill.Ctrl.SideID != PlayerCtrl.LocalPlayerInstance.SideID)
        {
            GameObject root = _subSkill.Fx.GetComponent<SkillCollider>().Root;
            if (root != null)
            {
                root.SetActive(false);
            }
        }
    }
}
