/*
 * Condition that holds exactly when the character's FightState is BeAttack; the parameter string
 * is not used.
 */
namespace AI
{
    public class ConditionBeAttack : ConditionBase
    {
        public ConditionBeAttack(string param) : base(param)
        {
        }

        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            if (ctrl.FightState == AIFightState.BeAttack)
            {
                return true;
            }
            return false;
        }
    }
}
