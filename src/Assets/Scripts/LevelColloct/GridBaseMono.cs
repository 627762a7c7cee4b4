/*
 * Stores a serialized list of id-to-GameObject entries and looks them up by id. MyGridBase pairs a
 * base id with one such component and its grid item object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 图鉴基类（存储item）
/// </summary>
public class GridBaseMono : MonoBehaviour
{
    public List<MyBaseItem> _list;

    /// <summary>
    /// Linear scan in which the first matching id wins and null entries are skipped. Returns null
    /// when no entry matches; _list must not be null.
    /// </summary>
    public MyBaseItem GetBaseItemByItemId(int itemId)
    {
        for(int i=0;i<_list.Count;i++)
        {
            MyBaseItem mbi = _list[i];
            if(mbi != null && mbi.itemId==itemId)
            {
                return mbi;
            }
        }

        return null;
    }
}

/// <summary>
/// 数据类型
/// </summary>
[Serializable]
public class MyBaseItem
{
    public int itemId = 0;
    public GameObject itemObj = null;
    public GameObject itemParent = null;
}

/// <summary>
/// 图鉴基类（存储各种类型的总基类）
/// </summary>
[Serializable]
public class MyGridBase
{
    public int baseId = 0;
    public GridBaseMono baseMono = null;
    public GameObject baseGridItem = null;
}
