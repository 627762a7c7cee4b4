/*
 * Counter condition: each Init adds param[0] to the count, and the check passes once the count
 * reaches the target, then restarts from 0. With a count of 3, three Init("1") calls make it pass.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_UseSkillCount : SkillTriggerConditionBase
    {
        int _reachCount;
        int _curCount;

        public SkillTriggerCondition_UseSkillCount(int count)
        {
            _reachCount = count;
        }

        public override void Init(string[] param)
        {
            _curCount += int.Parse(param[0]);
        }

        public override bool CheckCondition()
        {
            if (_curCount >= _reachCount)
            {
                _curCount = 0;
                return true;
            }

            return false;
        }
    }
}
