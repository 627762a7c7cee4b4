/*
 * A movement contract; Move takes a target point, a stop distance and a finish Callback.
 */
using UnityEngine;

public interface IMove
{
    void Move(Vector3 NextPoint, float stopDis, Callback MoveFinish);
    void SmartMove(Vector3 lookAtV3);
    void Stop();
}
