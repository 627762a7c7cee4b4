/*
 * Adds a speed bonus equal to the buff value before the sprint starts and removes it after the
 * sprint's own Finish, so the bonus covers the sprint.
 */
namespace SkillTrigger.Buff
{
    // 冲刺，冲刺期间移动速度按 buff 值加成
    public class BuffSprintAndAddSpeedArea : BuffSprint
    {
        private BufferAddition _addition;

        public override void StartLogic()
        {
            _addition = new BufferAddition();
            _addition.PlayerSpeedPer = _buffValue;
            _owner.TotalAddition.AddProperty(_addition);
            base.StartLogic();
        }

        public override void Finish()
        {
            base.Finish();
            _owner.TotalAddition.RemoveProperty(_addition, true);
        }
    }
}
