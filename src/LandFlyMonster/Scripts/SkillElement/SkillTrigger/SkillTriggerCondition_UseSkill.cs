/*
 * Chance condition: passes when _probability is at least Random.Range(0, 100), which yields 0 to
 * 99. A value of 100 always passes, and 30 passes on 31 of 100 rolls.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_UseSkill : SkillTriggerConditionBase
    {
        int _probability;

        public SkillTriggerCondition_UseSkill(int probability)
        {
            _probability = probability;
        }

        public override void Init(string[] param)
        {

        }

        public override bool CheckCondition()
        {
            if (_probability >= Random.Range(0, 100))
            {
                return true;
            }

            return false;
        }
    }
}
