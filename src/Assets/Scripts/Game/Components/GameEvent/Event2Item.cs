/*
 * Displays one purchasable event entry. The string SetData parses raw event data and hides the
 * entry when it is empty; the action overload reuses an already parsed action, as the confirm
 * popup does. RefreshItem fills name, icon and description from the equipment table using
 * Value[0], styles equipment and materials differently, then RefreshButton sets the price icon and
 * colors it by affordability. SetPurchased swaps the buy button for a mask.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Event2Item : MonoBehaviour
{
    public Image imgQuality;
    public Image imgIcon;
    public Image imgType;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtNum;
    public TextMeshProUGUI txtDesc;

    [Space]
    public GameObject goBtn;
    public Image imgCost;
    public TextMeshProUGUI txtCost;
    public GameObject goMask;

    public GameEventData.EventAction Event { get; private set; }

    public void SetData(string data, Action<object> clickEvent)
    {
        if (!string.IsNullOrEmpty(data))
        {
            Event = new GameEventData.EventAction(data);
            CommonFunction.SetObjActive(this.gameObject, true);
            RefreshItem();
            CommonFunction.SetObjActive(goBtn, true);
            CommonFunction.SetObjActive(goMask, false);
        }
        else
        {
            Event = null;
            CommonFunction.SetObjActive(this.gameObject, false);
        }
        // Registered even for empty data; this entry is passed along, so Event2 casts it back to
        // read Event.
        ClickEventListener.Get(goBtn).RegistOnClick(clickEvent, this);
    }

    public void SetData(GameEventData.EventAction data, Action<object> clickEvent)
    {
        Event = data;
        // Unlike the string overload, this leaves the button and mask visibility as they are.
        ClickEventListener.Get(goBtn).RegistOnClick(clickEvent, this);
        RefreshItem();
    }

    public void RefreshItem()
    {
        // Materials are also looked up in the equipment table; a missing entry hides the item and
        // skips the price refresh.
        EquipData equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(Event.Value[0]);
        if (equip == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        CommonFunction.SetText(txtName, equip.Name_Local);
        CommonFunction.SetIcon(imgIcon, equip.IconName);
        CommonFunction.SetText(txtDesc, equip.Desc_Local);

        if (Event.Action[0] == GameEventData.ActionType.Equip) //装备
        {
            imgIcon.transform.localPosition = Vector3.zero;
            CommonFunction.SetText(txtNum, string.Empty);
            CommonFunction.SetIcon(imgQuality, CommonFunction.GetQualityImgName(equip.Quality, false));
            CommonFunction.SetColor(txtName, CommonFunction.GetQualityColor(equip.Quality));
            CommonFunction.SetIcon(imgType, CommonFunction.GetEquipTypeIcon(equip.EquipType));
        }
        else //材料
        {
            // The material icon moves up 10 to leave room for the count, shown as "x" plus
            // DescFormat[0], for example "x5".
            imgIcon.transform.localPosition = Vector3.up * 10;
            CommonFunction.SetText(txtNum, string.Concat("x", Event.DescFormat[0]));
            CommonFunction.SetIcon(imgQuality, "Quality_Normal");
            CommonFunction.SetColor(txtName, Color.white);
            CommonFunction.SetIcon(imgType, string.Empty);
        }
        RefreshButton();
    }

    public void RefreshButton()
    {
        // The price is ChoiceFormat[0] cast to int.
        int cost = (int)Event.ChoiceFormat[0];
        bool b = false;
        // Equipment is priced in CT, shown with the diamond icon; every other action is priced in
        // gold.
        if (Event.Action[0] == GameEventData.ActionType.Equip) //钻石
        {
            CommonFunction.SetIcon(imgCost, "Icon_Diamond");
            b = GameDataManager.PlayerCurrencyCT >= cost;
        }
        else //金币
        {
            CommonFunction.SetIcon(imgCost, "Icon_Gold");
            b = GameDataManager.PlayerCurrencyGD >= cost;
        }

        txtCost.text = cost.ToString();
        txtCost.color = b ? Color.white : CommonFunction.colorRed;
    }

    public void SetPurchased()
    {
        CommonFunction.SetObjActive(goBtn, false);
        CommonFunction.SetObjActive(goMask, true);
    }
}
