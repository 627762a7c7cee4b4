/*
 * Sets SuckBlood to the buff value on both additions before base start, and keeps state counter 27
 * raised while the buff runs, lowering it after base finish without going below 0.
 */
namespace SkillTrigger.Buff
{
    // 吸血：按造成伤害的比例回血
    public class BuffSuckBlood : BuffPropertyBase
    {
        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _additionOnce = new BufferAddition();
            _addition.SuckBlood = _buffValue;
            _additionOnce.SuckBlood = _buffValue;
            _owner.playerStateNum[27]++;
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            if (_owner.playerStateNum[27] > 0)
            {
                _owner.playerStateNum[27]--;
            }
        }
    }
}
