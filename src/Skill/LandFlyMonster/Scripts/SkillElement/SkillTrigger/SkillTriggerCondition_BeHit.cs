/*
 * Chance condition with no parameters or per-frame work. It passes when _probability is at least a
 * roll of 0 to 99, so 100 or more always passes.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_BeHit : SkillTriggerConditionBase
    {
        int _probability;

        public SkillTriggerCondition_BeHit(int probability)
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

        public override void OnUpdate()
        {
            
        }
    }
}
