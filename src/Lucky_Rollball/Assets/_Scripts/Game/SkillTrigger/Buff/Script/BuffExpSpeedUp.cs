/*
 * Adds the buff value to experience gain speed and counts state 30 while active.
 */
using UnityEngine;

namespace SkillTrigger.Buff
{
    // 经验获取加速
    public class BuffExpSpeedUp : BuffPropertyBase
    {
        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();

            _addition.ExpSpeed = _buffValue;
            _additionOnce.ExpSpeed = _buffValue;

            _owner.playerStateNum[30]++;

            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            // Decremented after base.Finish has removed the buff.
            _owner.playerStateNum[30]--;
        }
    }
}
