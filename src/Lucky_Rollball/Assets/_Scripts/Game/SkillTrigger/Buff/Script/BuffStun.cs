/*
 * On start, raises the dizzy counter, stops any movement and refreshes state. On finish, lowers
 * the counter only if it is positive and refreshes again.
 */
namespace SkillTrigger.Buff
{
    // 眩晕：不能移动和攻击
    public class BuffStun : BuffBase
    {
        public override void StartLogic()
        {
            // With a counter, overlapping stuns stack, and the count reaches 0 only when the last
            // one ends.
            _owner.playerStateNum[(int)CharacterBaseCtrl.StateCtrl.isOnDizzy]++;
            if (_owner.MoveComponent != null)
            {
                _owner.MoveComponent.Stop();
            }
            _owner.Base_RefreshState();
            base.StartLogic();
        }

        public override void Finish()
        {
            if (_owner.playerStateNum[(int)CharacterBaseCtrl.StateCtrl.isOnDizzy] > 0)
            {
                _owner.playerStateNum[(int)CharacterBaseCtrl.StateCtrl.isOnDizzy]--;
                _owner.Base_RefreshState();
            }
            base.Finish();
        }
    }
}
