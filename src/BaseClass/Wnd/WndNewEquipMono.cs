/*
 * Inspector side of the equipment window. It forwards MDI opening and selection to the WndNewEquip
 * singleton and grows the bag grid on demand.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndNewEquipMono : BaseMono
{
    public TextMeshProUGUI txtEquip;
    public TextMeshProUGUI txtATK;
    public GameObject goModelRoot;
    public EquipPartData[] equipItem;
    public GameObject maskButton;
    public GameObject btnClose;

    [Space]
    public TextMeshProUGUI txtCollect;
    public GameObject btnPosition;
    public TextMeshProUGUI txtPosition_Language;
    public GameObject btnQuality;
    public TextMeshProUGUI txtQuality_Language;
    public GameObject btnCombine;
    public TextMeshProUGUI txtCombine;

    [Space]
    public ScrollRect scrollRect;
    public WndItemBagMono wndItem;
    public List<WndItemBagMono> lstItem = new List<WndItemBagMono>();

    //取第 index 个背包格子，不够就照模板复制
    public WndItemBagMono GetEmptyItemMono(int index)
    {
        // Clones the template under its parent until index exists, e.g. 3 items and index 5 add
        // three; clones are kept for reuse.
        while (lstItem.Count <= index)
        {
            lstItem.Add(Instantiate(wndItem, wndItem.transform.parent));
        }
        return lstItem[index];
    }

    public override void OpenAsMdiWnd()
    {
        // Runs the singleton's OnOpen and does not call the base method.
        BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.OnOpen();
    }

    public override void OnMdiSelected(bool value)
    {
        base.OnMdiSelected(value);
        BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.OnMdiSelected(value);
    }
}
