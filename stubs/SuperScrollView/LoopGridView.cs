// Stand-in for SuperScrollView's grid: asks its callback for one item per index of the count it is given and keeps them under its scroll content, copied from the item template of the given name in its window.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopGridViewItem : MonoBehaviour
    {
    }

    public class LoopGridView : MonoBehaviour
    {
        private readonly List<LoopGridViewItem> _items = new List<LoopGridViewItem>();
        private Func<LoopGridView, int, int, int, LoopGridViewItem> _onGetItem;
        private int _count;

        public void InitGridView(int itemTotalCount, Func<LoopGridView, int, int, int, LoopGridViewItem> onGetItemByRowColumn)
        {
            _count = itemTotalCount;
            _onGetItem = onGetItemByRowColumn;
            RefreshAllShownItem();
        }

        public void RefreshAllShownItem()
        {
            foreach (LoopGridViewItem item in _items)
            {
                if (item)
                {
                    Destroy(item.gameObject);
                }
            }
            _items.Clear();
            // Every index gets an item at once, as row i and column 0, where SuperScrollView asks
            // only for the items in view, recycles them, and gives each its own row and column.
            for (int i = 0; i < _count; i++)
            {
                LoopGridViewItem item = _onGetItem(this, i, i, 0);
                if (item != null)
                {
                    _items.Add(item);
                }
            }
        }

        public LoopGridViewItem NewListViewItem(string itemPrefabName)
        {
            Transform template = Find(transform.root, itemPrefabName);
            ScrollRect scroll = GetComponent<ScrollRect>();
            Transform parent = scroll != null && scroll.content != null ? scroll.content : transform;
            GameObject go = template != null ? Instantiate(template.gameObject, parent) : new GameObject(itemPrefabName);
            go.transform.SetParent(parent, false);
            go.SetActive(true);
            LoopGridViewItem item = go.GetComponent<LoopGridViewItem>();
            return item != null ? item : go.AddComponent<LoopGridViewItem>();
        }

        private static Transform Find(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                if (child.name == name)
                {
                    return child;
                }
                Transform found = Find(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
