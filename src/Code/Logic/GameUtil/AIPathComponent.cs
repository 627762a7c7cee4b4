/*
 * Extends the A* Pathfinding Project's AIPath so a character moves at its controller's current
 * MoveSpeed, reports arrival once through a callback, and stands still while CanMove is false.
 * Init must run before Update.
 */
using Pathfinding;
using UnityEngine;

public class AIPathComponent : AIPath
{
    private Callback _reachEvent;
    private CharacterBaseCtrl _ctrl;

    public void Init(CharacterBaseCtrl ctrl)
    {
        _ctrl = ctrl;
        maxSpeed = _ctrl.MoveSpeed;
    }
    
    public void SetDestination(Vector3 pos, float stopDis, Callback callBack)
    {
        // Height is forced to 1, and the new callback replaces any pending one.
        pos.y = 1;
        isStopped = false;
        destination = pos;
        SearchPath();
        endReachedDistance = stopDis;
        _reachEvent = callBack;
    }

    protected override void Update()
    {
        base.Update();
        maxSpeed = _ctrl.MoveSpeed;
    }

    public override void OnTargetReached()
    {
        base.OnTargetReached();
        if (_reachEvent != null)
        {
            _reachEvent();
            _reachEvent = null;
        }
    }

    public override void FinalizeMovement(Vector3 nextPosition, Quaternion nextRotation)
    {
        if (!_ctrl.CanMove)
        {
            return;
        }
        
        base.FinalizeMovement(nextPosition, nextRotation);
    }
}
