/*
 * Chance condition with no parameters. It passes when the probability is at least a roll from
 * Random.Range(0, 100), which yields 0 to 99, so the default of 100 always passes.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_NoParam : SkillTriggerConditionBase
    {
        int _probability;

        public SkillTriggerCondition_NoParam(int probability = 100)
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
