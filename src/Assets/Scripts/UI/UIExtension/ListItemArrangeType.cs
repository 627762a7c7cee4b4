/*
 * List item arrangement directions, from TopToBottom (0) through RightToLeft (3).
 */
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace SuperScrollView
{
    public enum ListItemArrangeType
    {
        TopToBottom,
        BottomToTop,
        LeftToRight,
        RightToLeft,
    }
}
