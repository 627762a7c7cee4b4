/*
 * Combines gun targets and also copies the effect parent.
 */
using UnityEngine;

public class SubSkill_Gun : SubSkillBase
{
    public override void Combine(SkillTarget b)
    {
        // Both the stored target and b must be SkillTarget_Gun; otherwise the as-cast gives null
        // and the assignment throws.
        base.Combine(b);
        (this._skillTarget as SkillTarget_Gun).FxParent = (b as SkillTarget_Gun).FxParent;
    }
}
