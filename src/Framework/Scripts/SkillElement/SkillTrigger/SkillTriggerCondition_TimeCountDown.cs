/*
 * Repeating threshold fed by Init, which adds param[0] to _curTime. With immediately set, the
 * first check passes at zero. Each pass resets _curTime and requires _time from then on, so a time
 * of 5 needs 5 more added.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_TimeCountDown : SkillTriggerConditionBase
    {
        float _time, _curTime,_firstTime;

        public SkillTriggerCondition_TimeCountDown(float time, bool immediately)
        {
            _time = time;
            _firstTime = immediately ? 0 : _time; //如果是立刻
        }

        public override void Init(string[] param)
        {
            _curTime += ValueParseTool.ToFloat(param[0]);
        }

        public override bool CheckCondition()
        {
            if (_curTime >= _firstTime)
            {
                _firstTime = _time;
                _curTime = 0;
                return true;
            }
            return false;
        }
    }
}
