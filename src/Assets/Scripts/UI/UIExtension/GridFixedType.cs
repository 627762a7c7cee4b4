/*
 * Which grid dimension stays fixed: column count (0) or row count (1).
 */
using UnityEngine;

using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace SuperScrollView
{
    public enum GridFixedType
    {
        ColumnCountFixed,
        RowCountFixed
    };

}
