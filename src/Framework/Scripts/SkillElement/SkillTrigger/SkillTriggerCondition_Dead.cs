/*
 * Condition that passes on every check and needs no parameters or per-frame work.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_Dead : SkillTriggerConditionBase
    {
        public override void Init(string[] param)
        {
        }

        public override bool CheckCondition()
        {
            return true;
        }

        public override void OnUpdate()
        {
        }
    }
}
