/*
 * Four item corners listed clockwise from LeftBottom, values 0 to 3.
 */
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace SuperScrollView
{
    public enum ItemCornerEnum
    {
        LeftBottom,
        LeftTop,
        RightTop,
        RightBottom
    };

  
}
