/*
 * Action that does nothing: the constructor marks it finished, so an AIBase that owns it ends
 * after the first Action call.
 */
using System;

namespace AI
{
    public class AIActionNone : AIActionBase
    {
        public AIActionNone(CharacterBaseCtrl ctrl, string param) : base(ctrl, param)
        {
            Finish();
        }

        public override void Action()
        {
        }

        public override void Finish()
        {
            _state = AiLogicState.Finished;
        }
    }
}
