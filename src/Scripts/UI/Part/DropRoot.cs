/*
 * Pools DropItem copies under this transform and launches three per reward from one start position
 * toward one end position, each with its own pair of offset vectors. GetItem supplies every item,
 * so an inactive item is reused before a new one is created.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DropRoot : MonoBehaviour
{
    public DropItem ItemPrefab;

    private Camera mainCamera;
    private List<DropItem> _list;
    private Transform _transform;

    void Awake()
    {
        mainCamera = Camera.main;
        _transform = transform;
        _list = new List<DropItem>();
        // The prefab is only a template for Instantiate, so it is hidden.
        ItemPrefab.gameObject.SetActive(false);
    }

    public void AddGold(Vector3 pos, Vector3 endPos, int count, Action cb)
    {
        // Only the first item gets the callback, so cb runs once per reward, not three times.
        GetItem().Init(RewardType.Gold, pos, new Vector3(0, 64, 0), new Vector3(0, 50, 0), endPos, cb);
        GetItem().Init(RewardType.Gold, pos, new Vector3(-10, -32, 0), new Vector3(-40, -30, 0), endPos, null);
        GetItem().Init(RewardType.Gold, pos, new Vector3(10, -64, 0), new Vector3(40, -30, 0), endPos, null);
    }

    public void AddDiamond(Vector3 pos, Vector3 endPos, int count, Action cb)
    {
        GetItem().Init(RewardType.Diamond, pos, new Vector3(0, 64, 0), new Vector3(0, 50, 0), endPos, cb);
        GetItem().Init(RewardType.Diamond, pos, new Vector3(-10, -32, 0), new Vector3(-40, -30, 0), endPos, null);
        GetItem().Init(RewardType.Diamond, pos, new Vector3(10, -64, 0), new Vector3(40, -30, 0), endPos, null);
    }

    public DropItem GetItem()
    {
        DropItem _item = null;
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i] != null && !_list[i].Active)
            {
                _item = _list[i];
                break;
            }
        }

        if (_item == null)
        {
            // New copies join the pool only here, parented to this root with their local layout
            // kept.
            _item = Instantiate(ItemPrefab, _transform, false);
            _list.Add(_item);
        }

        return _item;
    }
}
