/*
 * Abstract gate that an AI entry checks against a character; the base constructor ignores its
 * parameter string.
 */
namespace AI
{
    public abstract class ConditionBase
    {
        public abstract bool CheckCondition(CharacterBaseCtrl ctrl);

        public ConditionBase( string param )
        {
        }
    }
}
