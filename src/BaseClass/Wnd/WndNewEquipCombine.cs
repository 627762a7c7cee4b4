/*
 * Runs the equipment combine window. It lists the player's unequipped items below quality 5 in a
 * recycled grid, lets the player fill a fixed set of combine slots, shows the gold and material
 * the chosen items return, and on combine replaces them with one new item. Select and Inverse
 * change the slots; each recomputes the returns with CheckReturnMats and redraws the shown cells,
 * which read the slots through isCheck and slot 0. CombineOnClick writes the new equipment data
 * and equipped map through GameDataManager, grants the returns and rebuilds the list. hadCombine
 * tells OnClose to refresh the equipment window.
 */
using DG.Tweening;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class WndNewEquipCombine : BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>
{
    /// <summary>
    /// Combine slots in mono order; slot 0 holds the base item whose Info every grid cell receives.
    /// </summary>
    List<WndNewEquipItem> combineItems;
    bool hadCombine;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    List<EquipInfo> _equipDatas;
    JsonValue _playerEquipData;
    JsonValue _playerEquips;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        combineItems = new List<WndNewEquipItem>();
        foreach (var item in mono.combineItems)
        {
            // Every slot is wrapped with EquipType.Weapon, whatever item will go in it.
            combineItems.Add(new WndNewEquipItem(item, EquipType.Weapon));
        }

        CommonFunction.SetButtonClick(mono.btnClose, (go) => {
            this.OnClose();
        });
        CommonFunction.SetButtonClick(mono.btnCombine, CombineOnClick);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        CommonFunction.SetText(mono.txtTitle, 2066);
        CommonFunction.SetText(mono.txtCombine, 2067);

        // Opening always starts with empty slots, a grayed combine button and the return panel
        // hidden.
        foreach (var item in combineItems)
        {
            item.Clear();
        }
        SetGray(mono.btnCombine, true);
        RefreshGrid();

        hadCombine = false;
        CommonFunction.SetText(mono.txtDesc, 2138);
        CommonFunction.SetObjActive(mono.goMaterial, false);
    }

    public override void OnClose()
    {
        base.OnClose();
        // The equipment screen is rebuilt only when it is open and at least one combine happened
        // here.
        if (BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.isOpen && hadCombine)
        {
            BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.RefreshEquipGrid();
        }
    }

    public void RefreshGrid()
    {
        _equipDatas = new List<EquipInfo>();

        _playerEquipData = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
        _playerEquips = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips);

        // Uses the same filter as the equipment bag (unequipped items with a reference entry) plus
        // Quality below 5, matching the check in Select.
        Dictionary<string, object> attributes = _playerEquipData.value_ as Dictionary<string, object>;
        foreach (string key in attributes.Keys)
        {
            JsonValue value = new JsonValue(attributes[key]);
            if (value.IsNull()) continue;

            string id = value.Get("Id").GetString();                  //唯一Id
            string equipId = value.Get("EquipId").GetString();        //装备Id
            int lvl = value.Get("EquipLvl").GetInt();           // 装备等级

            if (!_playerEquips.IsGetValue(id))
            {
                EquipData equipData =
                    BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(int.Parse(equipId));

                if (equipData != null && equipData.Quality < 5)
                {
                    EquipInfo info = new EquipInfo(value, equipData);
                    _equipDatas.Add(info);
                }
            }
        }

        // Sorted with mode 2, the mode the equipment window's quality button sets.
        _equipDatas.Sort((data1, data2) => data1.CompareTo(data2,2));

        // Re-initialising with the new count lets the grid drop cells of consumed items after a
        // combine.
        mono.LoopScrollView.InitGridView(_equipDatas.Count, OnGetItemByRowColumn);
        mono.LoopScrollView.RefreshAllShownItem();
    }

    /// <summary>
    /// The grid calls this for each visible cell. Each cell learns whether its item is already in a
    /// slot, and whether the list holds at least as many CanCombine matches as there are slots;
    /// e.g. with 3 slots an item needs 3 matches. The cell template is named after mono.wndItem.
    /// </summary>
    LoopGridViewItem OnGetItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
    {
        EquipInfo itemData = _equipDatas[itemIndex];

        if (itemData == null)
        {
            return null;
        }

        LoopGridViewItem item = gridView.NewListViewItem(mono.wndItem.name);

        WndItemBagMono com = item.GetComponent<WndItemBagMono>();

        List<EquipInfo> _matchDatas =
            _equipDatas.FindAll(x =>itemData.CanCombine(x));

        com.SetCombineData(_equipDatas[itemIndex], combineItems[0].Info, isCheck(_equipDatas[itemIndex].Id), _matchDatas.Count >= combineItems.Count);
        
        return item;
    }

    /// <summary>
    /// True only when no slot is empty; with no slots at all it is true.
    /// </summary>
    public bool isFull
    {
        get
        {
            for (int i = 0; i < combineItems.Count; i++)
            {
                if (combineItems[i].IsEmpty)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public bool isCheck(string id)
    {
        for(int i=0;i<combineItems.Count;i++)
        {
            if(!combineItems[i].IsEmpty && combineItems[i].Info.Id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Items of quality 5 or higher are ignored. The item goes into the first empty slot; with all
    /// slots full nothing changes. The button stays gray until every slot is filled.
    /// </summary>
    public void Select(EquipInfo info)
    {
        if(info.Data.Quality >= 5)
        {
            return;
        }
        for (int i = 0; i < combineItems.Count; i++)
        {
            if(combineItems[i].IsEmpty)
            {
                combineItems[i].SetCombineData(info);

                mono.LoopScrollView.RefreshAllShownItem();
                break;
            }
        }
        SetGray(mono.btnCombine, !isFull);
        CheckReturnMats();
    }

    public void Inverse(EquipInfo info)
    {
        for (int i = 0; i < combineItems.Count; i++)
        {
            if (!combineItems[i].IsEmpty && combineItems[i].Info.Id == info.Id)
            {
                // Slot 0 is the item every grid cell is given, so removing it empties every slot;
                // removing any other item clears just its slot.
                if (i == 0)
                {
                    for (int j = 0; j < combineItems.Count; j++)
                    {
                        combineItems[j].Clear();
                    }
                }
                else
                {
                    combineItems[i].Clear();
                }
                mono.LoopScrollView.RefreshAllShownItem();
                break;
            }
        }
        // After a removal the slots are no longer full, so the button is grayed.
        SetGray(mono.btnCombine, true);
        CheckReturnMats();
    }

    /// <summary>
    /// Returns for the current slots; CheckReturnMats recomputes them and CombineOnClick grants
    /// them.
    /// </summary>
    int gold;
    int mat;
    int matId;

    void CheckReturnMats()
    {
        // All three are zeroed, then gold and mat are passed by ref to each filled slot's
        // GetResolveMatsNum; matId comes from the first filled slot. With no filled slot, matId
        // stays 0 and the return panel is hidden.
        gold = mat = matId = 0;
        for (int i = 0; i < combineItems.Count; i++)
        {
            if (!combineItems[i].IsEmpty)
            {
                combineItems[i].Info.GetResolveMatsNum(ref gold, ref mat, false);
                if (matId == 0)
                {
                    matId = combineItems[i].Info.Data.GetMaterialId();
                }
            }
        }

        if (matId > 0)
        {
            CommonFunction.SetText(mono.txtGold, "x" + gold);
            CommonFunction.SetText(mono.txtMaterial, "x" + mat);
            EquipData equipData =
                BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(matId);
            // A material id with no reference entry gets an empty icon name.
            CommonFunction.SetIcon(mono.imgMaterial, (equipData != null) ? equipData.IconName : "");
            CommonFunction.SetObjActive(mono.goMaterial, true);
        }
        else
        {
            CommonFunction.SetObjActive(mono.goMaterial, false);
        }
    }

    public void CombineOnClick(GameObject go)
    {
        if (!isFull)
        {
            return;
        }

        JsonValue _playerEquipDatas = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData);
                
        int level = 1;
        //检查并且脱下相关装备
        string indexName = string.Empty;
        // Removes each consumed item's record and notes the first slot key, found through
        // WndNewEquip's cached map, that holds one of them; indexName stays empty when none is
        // equipped.
        for (int i = 0; i < combineItems.Count; i++)
        {
            if (string.IsNullOrEmpty(indexName))
            {
                indexName = BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.GetEquipPart(combineItems[i].Info.Id);
            }
            if (!_playerEquipDatas.Get(combineItems[i].Info.Id).IsNull())
            {
                _playerEquipDatas.Remove(combineItems[i].Info.Id);
            }
        }

        // The result's reference id is the base item's id plus 1000, e.g. 2003 gives 3003. With no
        // such entry the method returns before saving, so the removals above are dropped and the
        // slots stay filled.
        int newId = combineItems[0].Info.Data.Id + 1000;
        EquipData newData = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(newId);
        if(newData == null)
        {
            return;
        }
        GameDataManager.PlayerEquipData = JsonUtilityPlus.ToString(_playerEquipDatas);

        // The new instance id is the current time from GetNowLongTime; the last argument is true
        // only when none of the consumed items was equipped.
        string id = CommonFunction.GetNowLongTime().ToString();
        CommonFunction.AddNewEquip(id, newId.ToString(), level, string.IsNullOrEmpty(indexName));

        // Reads the saved record back so the result window shows the new item as stored.
        EquipInfo newInfo = new EquipInfo(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).Get(id), newData);
        WndCombineResult.Instance.Show(combineItems[0].Info, newInfo);

        hadCombine = true;
        for (int i = 0; i < combineItems.Count; i++)
        {
            combineItems[i].Clear();
        }

        // Returns are granted only when CheckReturnMats found a material id.
        if (matId > 0)
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(Vector3.zero, true);
            CommonFunction.ProcessingPlayerGold(gold, true);
            CommonFunction.ProcessingPlayerItem(matId.ToString(), mat, true);
        }

        // If a consumed item was equipped, that slot is pointed at the new item so it stays
        // equipped.
        if (!string.IsNullOrEmpty(indexName))
        {
            JsonValue _playerEquips = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquips);
            _playerEquips.Remove(indexName);
            _playerEquips.Add(indexName, newInfo.Id);
            GameDataManager.PlayerEquips = JsonUtilityPlus.ToString(_playerEquips);
        }
        MgrSeasonPass.Broadcast( MgrSeasonPass.TaskType.EquipCombine, null);
        // Rebuilds the list so consumed items leave it and the new item appears if it is
        // unequipped.
        RefreshGrid();
    }

    /// <summary>
    /// With enable true, every child Image gets the gray material and every child Outline is turned
    /// off; with false both are restored.
    /// </summary>
    void SetGray(GameObject go, bool enable)
    {
        foreach (Image image in go.GetComponentsInChildren<Image>())
        {
            image.material = enable ? CommonFunction.matGray : null;
        }
        foreach (Outline o in go.GetComponentsInChildren<Outline>())
        {
            o.enabled = !enable;
        }
    }
}
