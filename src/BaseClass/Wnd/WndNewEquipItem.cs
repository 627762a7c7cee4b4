/*
 * One equipment slot view. Part slots fill via SetData from the worn-part JSON and the
 * per-equipment JSON, while combine slots take an EquipInfo directly. The _combine flag and the
 * exchange marker decide what a click does: return the item to the combine window, exchange into
 * this part, or open the detail popup.
 */
using UnityEngine;

//装备格子：穿戴界面的部位，合成界面的材料位
public class WndNewEquipItem : BaseWndItem<WndNewEquipItemMono>
{
    private EquipType _type;
    private bool _combine;

    public EquipInfo Info { get; private set; }

    public bool IsEmpty
    {
        get { return Info == null; }
    }

    public WndNewEquipItem(WndNewEquipItemMono _mono, EquipType type) : base(_mono)
    {
        _type = type;
        CommonFunction.SetButtonClick(mono.gameObject, OnClick);
    }

    //部位 key 上穿着的装备
    public void SetData(string key, JsonValue equips, JsonValue equipData)
    {
        // Resets combine mode and hides the exchange marker each time a part slot refills.
        _combine = false;
        CommonFunction.SetObjActive(mono.objEquipFull, false);
        // Looks the part's equipment id up in the per-equipment data; a missing record or unknown
        // EquipId clears the slot.
        JsonValue json = equipData.Get(equips.Get(key).GetString());
        EquipData data = json.IsNull() ? null : BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(json.Get("EquipId").GetInt());
        if (data == null)
        {
            Clear();
            return;
        }
        Info = new EquipInfo(json, data);
        Info.CheckUpgradable();
        Show();
    }

    public void SetCombineData(EquipInfo info)
    {
        _combine = true;
        Info = info;
        Show();
    }

    public void Clear()
    {
        Info = null;
        CommonFunction.SetEnable(mono.imgIcon, false);
        CommonFunction.SetEnable(mono.imgQuality, false);
        // An empty slot shows the icon of its own part type instead of an item's.
        CommonFunction.SetIcon(mono.imgType, CommonFunction.GetEquipTypeIcon(_type));
        CommonFunction.SetText(mono.txtLvl, string.Empty);
    }

    private void Show()
    {
        CommonFunction.SetIcon(mono.imgIcon, Info.Data.IconName);
        CommonFunction.SetIcon(mono.imgQuality, CommonFunction.GetQualityImgName(Info.Data.Quality));
        CommonFunction.SetIcon(mono.imgType, CommonFunction.GetEquipTypeIcon(Info.Data.EquipType));
        CommonFunction.SetText(mono.txtLvl, "Lv." + Info.Lvl);
    }

    private void OnClick(GameObject go)
    {
        if (IsEmpty)
        {
            return;
        }
        if (_combine)
        {
            // Combine slots hand the item back to the combine window.
            BaseWndSingleton<WndNewEquipCombine, WndNewEquipCombineMono>.Instance.Inverse(Info);
        }
        else if (mono.objEquipFull != null && mono.objEquipFull.activeSelf)
        {
            //换装中：点中的部位换成要穿的装备
            BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.ExchangeEquip(Info);
        }
        else
        {
            BaseWndSingleton<WndNewEquipInfo, WndNewEquipInfoMono>.Instance.SetData(Info);
        }
    }
}
