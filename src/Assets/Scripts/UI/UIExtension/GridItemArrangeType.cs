/*
 * Grid fill orders named by their start and end corners, values 0 to 3 from TopLeftToBottomRight.
 */
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace SuperScrollView
{
    public enum GridItemArrangeType
    {
        TopLeftToBottomRight,
        BottomLeftToTopRight,
        TopRightToBottomLeft,
        BottomRightToTopLeft
        
    };
}
