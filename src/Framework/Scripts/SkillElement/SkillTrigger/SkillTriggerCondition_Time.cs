/*
 * Delay condition. OnUpdate adds frame time to _time, and the check passes once _time reaches
 * _startTime; it then stays true, because _time is never reset.
 */
using UnityEngine;

namespace SkillTrigger
{
    public class SkillTriggerCondition_Time : SkillTriggerConditionBase
    {
        float _time, _startTime;

        public SkillTriggerCondition_Time(float time = 0)
        {
            _startTime = time;
        }

        public override void Init(string[] param)
        {
            try
            {
                // param[1] overrides the constructor delay. If it is missing or not a number, the
                // error is logged and the constructor value stays.
                _startTime = float.Parse(param[1]);
            }
            catch
            {
                Debug.LogError("时间条件数据解析错误");
            }
        }

        public override bool CheckCondition()
        {
            if (_time >= _startTime)
            {
                return true;
            }

            return false;
        }

        public override void OnUpdate()
        {
            _time += Time.deltaTime;
        }
    }
}
