/*
 * Robot-controlled characters always pass. Any other character passes only when its move component
 * is a PlayerMoveComponent reporting JoystickStop.
 */
using UnityEngine;
namespace AI
{
    /// <summary>
    /// 摇杆杆停止
    /// </summary>
    public class ConditionJoystickStop : ConditionBase
    {
        public ConditionJoystickStop(string param) : base(param)
        {

        }
        public override bool CheckCondition(CharacterBaseCtrl ctrl)
        {
            if (ctrl.isRobot)
            {
                return true;
            }

            if (ctrl.MoveComponent is PlayerMoveComponent && (ctrl.MoveComponent as PlayerMoveComponent).JoystickStop)
            {
                return true;
            }

            return false;
        }
    }
}
