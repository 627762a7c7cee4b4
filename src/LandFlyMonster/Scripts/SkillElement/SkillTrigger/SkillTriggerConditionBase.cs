/*
 * Default condition: Init and OnUpdate do nothing and CheckCondition always passes, so subclasses
 * override only what they need.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerConditionBase
    {
        public virtual void Init(string[] param)
        {
        }

        public virtual bool CheckCondition()
        {
            return true;
        }

        public virtual void OnUpdate()
        {
        }
    }
}
