/*
 * Three calls for joystick input: start, end with an empty flag, and a direction.
 */
using UnityEngine;

//接收摇杆输入的移动
public interface IJoyStickMove
{
    void JoyStickMoveStart();
    void JoyStickMoveEnd(bool empty);
    void JoyStickControlMove(Vector2 direction);
}
