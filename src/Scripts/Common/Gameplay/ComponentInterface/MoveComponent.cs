/*
 * Abstract base for movement components; Init stores the character controller that subclass
 * methods work through.
 */
using UnityEngine;
public abstract class MoveComponent : IComponent, IMove
{
    protected CharacterBaseCtrl _ctrl;
    /// <summary>
    /// Call this before any member that uses _ctrl, which stays null until then.
    /// </summary>
    public virtual void Init(CharacterBaseCtrl ctrl)
    {
        this._ctrl = ctrl;
    }

    public abstract void Clear();
    public abstract void Move(Vector3 NextPoint, float stopDis, Callback MoveFinish);
    public abstract void OnUpdate();
    public abstract void SmartMove(Vector3 lookAtV3);
    public abstract void Stop();

    public abstract void ResetLastDir();
}
