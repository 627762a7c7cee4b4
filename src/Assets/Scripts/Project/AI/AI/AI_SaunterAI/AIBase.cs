/*
 * Wraps one configured AI entry: up to two conditions that gate it, and the action it runs. Init
 * builds both conditions and the action through AIHelper, and marks the entry finished at once if
 * no action could be built. AIComponent drives the state. StartAI sets Running; Action runs the
 * action and marks this entry Finished once the action reports Finished; Reset returns the entry
 * to Hold and finishes its action.
 */
namespace AI
{
    public class AIBase : AI
    {
        public override void Init(AIComponent component, AIActionData dt)
        {
            _aiComponent = component;
            _data = dt;
            _con1 = AIHelper.GetCondition((Condition)dt.Conditional1, dt.Con1Param);
            _con2 = AIHelper.GetCondition((Condition)dt.Conditional2, dt.Con2Param);
            _action = AIHelper.GetAIAction(component.Ctrl, dt);

            if (_action == null)
            {
                Destroy();
            }
        }

        public override void Action()
        {
            if (_action != null)
            {
                _action.Action();
                if (_action.State == AiLogicState.Finished)
                {
                    Destroy();
                }
            }
        }

        public bool CanInterruptOtherAI(AIBase ai)
        {
            // -1 lets this entry interrupt anything; any other value lets it interrupt only an AI
            // with that exact action type.
            if (_data.InterruptActionType == -1 || _data.InterruptActionType == ai.Data.ActionType)
            {
                return true;
            }
            return false;
        }

        public override bool CheckCondition()
        {
            // A missing condition counts as met, and both must pass; _con2 is not evaluated once
            // _con1 has failed.
            bool result = true;
            if (_con1 != null)
            {
                result = _con1.CheckCondition(_aiComponent.Ctrl);
            }
            if (_con2 != null)
            {
                result = result && _con2.CheckCondition(_aiComponent.Ctrl);
            }

            return result;
        }

        public bool Holding()
        {
            // Hold and Finished both count as idle, so ChooseAI can replace this AI without
            // interrupt rights.
            return State == AiLogicState.Hold || State == AiLogicState.Finished;
        }

        public override void StartAI()
        {
            _state = AiLogicState.Running;
        }

        public override void Pause()
        {
            _state = AiLogicState.Pause;
        }

        public override void Reset()
        {
            _state = AiLogicState.Hold;
            if (_action != null)
            {
                _action.Finish();
            }
        }

        public override void Destroy()
        {
            _state = AiLogicState.Finished;
        }


    }
}
