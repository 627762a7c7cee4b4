/*
 * Snap states listed from NoTargetSet to SnapMoveFinish, values 0 to 3.
 */
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace SuperScrollView
{
    public enum SnapStatus
    {
        NoTargetSet,
        TargetHasSet,
        SnapMoving,
        SnapMoveFinish
    };
}
