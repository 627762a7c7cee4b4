/*
 * Stops the character's movement and finishes in the same call, as a one-step halt.
 */
using System;

namespace AI
{
    public class AIActionStand : AIActionBase
    {
        public AIActionStand(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
        }

        public override void Action()
        {
            _ctrl.MoveComponent.Stop();
            Finish();
        }

        public override void Finish()
        {
            _state = AiLogicState.Finished;
        }
    }
}
