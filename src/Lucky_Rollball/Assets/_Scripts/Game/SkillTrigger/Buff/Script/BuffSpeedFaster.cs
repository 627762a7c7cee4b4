/*
 * Each interval, if the owner has moved more than 0.01 since the last check, the speed bonus grows
 * by 0.5 per second of interval, up to the buff value. Otherwise it drops to 0. A change is
 * applied by removing the addition from TotalAddition, updating it and adding it back.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 越跑越快：持续移动时移动速度逐渐增加，最多加到 buff 值，停下即清零
    public class BuffSpeedFaster : BuffPropertyBase
    {
        private const float AddPerSecond = 0.5f;
        private Vector3 _lastPos;

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _lastPos = _owner.SelfTrans.position;
            base.StartLogic();
        }

        public override void IntervalTrigger()
        {
            base.IntervalTrigger();
            Vector3 pos = _owner.SelfTrans.position;
            // E.g. an interval of 0.2 adds 0.1 per tick, so a buff value of 0.3 is reached after
            // three ticks.
            float speed = Vector3.Distance(pos, _lastPos) > 0.01f
                ? Mathf.Min(_buffValue, _addition.PlayerSpeedPer + AddPerSecond * _info.effectInterval)
                : 0f;
            _lastPos = pos;
            if (speed != _addition.PlayerSpeedPer)
            {
                _owner.TotalAddition.RemoveProperty(_addition, false);
                _addition.PlayerSpeedPer = speed;
                _owner.TotalAddition.AddProperty(_addition);
            }
        }
    }
}
