/*
 * Runs a shop-style event with up to three items. Equipment is paid in CT and materials in gold.
 * Clicking an item copies its action into a confirm popup, and confirming spends currency through
 * a CommonFunction callback. That callback grants the item, marks the entry purchased and recolors
 * every price. When gold is short, an exchange popup offers the missing gold for CT at
 * Diamond2Gold gold per unit. currentItem links the item click to the buy click, and cost carries
 * the exchange price between ShowExchangeUI, Refresh and ExchangeOnClick.
 */
using System;
using TMPro;
using UnityEngine;


public class Event2 : EventBase
{
    [Space]
    public Event2Item Btn1;
    public Event2Item Btn2;
    public Event2Item Btn3;

    public GameObject BtnClose;

    [Space]
    public GameObject goConfirm;
    public GameObject btnCloseConfirm;
    public Event2Item itemConfirm;

    [Space]
    public GameObject goExchange;
    public TextMeshProUGUI txtTitleExchange;
    public TextMeshProUGUI txtDescExchange;
    public GameObject goBtnExchange;
    public TextMeshProUGUI txtCostExchange;
    public GameObject btnCloseExchange;

    private Event2Item currentItem;
    /// <summary>
    /// CT amount for the pending gold exchange only; BuyOnClick uses its own local cost.
    /// </summary>
    private int cost;

    private void Awake()
    {
        CommonFunction.SetButtonClick(BtnClose, (GameObject obj) =>
        {
            Close();
        });
        CommonFunction.SetButtonClick(btnCloseConfirm, (GameObject obj) =>
        {
            SetConfirmActive(false);
        });
        CommonFunction.SetButtonClick(btnCloseExchange, (GameObject obj) =>
        {
            goExchange.SetActive(false);
        });
        CommonFunction.SetButtonClick(goBtnExchange, ExchangeOnClick);
    }

    public override void Init(WndEvent wndEvent, GameEventData dt)
    {
        base.Init(wndEvent, dt);
        Btn1.SetData(dt.EventItem1, ItemOnClick);
        Btn2.SetData(dt.EventItem2, ItemOnClick);
        Btn3.SetData(dt.EventItem3, ItemOnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        Btn1.RefreshItem();
        Btn2.RefreshItem();
        Btn3.RefreshItem();
        if (goExchange && goExchange.activeSelf)
        {
            // Price turns red while the player's CT is below the exchange cost.
            txtCostExchange.color = GameDataManager.PlayerCurrencyCT >= cost ? Color.white : CommonFunction.colorRed;
        }
        if (goConfirm && goConfirm.activeSelf)
        {
            itemConfirm.RefreshItem();
        }
    }

    /// <summary>
    /// Also closes the whole event window, and hides both popups so they are not left open for the
    /// next event.
    /// </summary>
    public override void Close()
    {
        base.Close();
        _wndEvent.Close();
        SetConfirmActive(false);
        SetExchangeActive(false);
    }

    private void ItemOnClick(object item)
    {
        // The confirm popup receives the same action, so its buy button acts on the clicked entry
        // through currentItem.
        currentItem = item as Event2Item;
        itemConfirm.SetData(currentItem.Event, BuyOnClick);
        SetConfirmActive(true);
    }

    private void BuyOnClick(object item)
    {
        GameEventData.EventAction _event = currentItem.Event;
        if (_event.Action[0] == GameEventData.ActionType.Equip)
        {
            // For equipment, ChoiceFormat[0] is the CT price and Value[0] the equipment id.
            int cost = (int)_event.ChoiceFormat[0];
            if (GameDataManager.PlayerCurrencyCT >= cost)
            {
                CommonFunction.ProcessingPlayerCT(cost, false, () =>
                {
                    // The current time, as a string, is the first argument, so each purchase
                    // passes a different value.
                    CommonFunction.AddNewEquip(CommonFunction.GetNowLongTime().ToString(), _event.Value[0].ToString(), 1, true);
                    currentItem.SetPurchased();
                    Btn1.RefreshButton();
                    Btn2.RefreshButton();
                    Btn3.RefreshButton();
                    SetConfirmActive(false);
                });
            }
            else
            {
                BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1010);
            }
        }
        else if (_event.Action[0] == GameEventData.ActionType.Material)
        {
            int cost = (int)_event.ChoiceFormat[0];
            if (GameDataManager.PlayerCurrencyGD >= cost)
            {
                CommonFunction.ProcessingPlayerGold(cost, false, () =>
                {
                    // DescFormat[0] is the quantity of the material granted.
                    CommonFunction.ProcessingPlayerItem(_event.Value[0].ToString(), (int)_event.DescFormat[0], true, null);
                    currentItem.SetPurchased();
                    Btn1.RefreshButton();
                    Btn2.RefreshButton();
                    Btn3.RefreshButton();
                    SetConfirmActive(false);
                });
            }
            else
            {
                // Float division keeps the fraction for rounding up. For example, with a price of
                // 500 gold, 120 held and Diamond2Gold at 100, needGD is 380 and 3.8 rounds up to
                // 4.
                long needGD = cost - GameDataManager.PlayerCurrencyGD;
                ShowExchangeUI(Mathf.CeilToInt(needGD / (float)CommonFunction.Diamond2Gold));
            }
        }
    }

    private void ShowExchangeUI(int diamond)
    {
        cost = diamond;
        CommonFunction.SetText(txtTitleExchange, 2166);
        CommonFunction.SetText(txtDescExchange, 2167);
        txtCostExchange.text = cost.ToString();
        txtCostExchange.color = GameDataManager.PlayerCurrencyCT >= cost ? Color.white : CommonFunction.colorRed;
        SetExchangeActive(true);
    }

    private void ExchangeOnClick(object obj)
    {
        if (GameDataManager.PlayerCurrencyCT >= cost)
        {
            CommonFunction.ProcessingPlayerCT(cost, false, () =>
            {
                // Gold is added only after the CT payment succeeds; in the example, 4 × 100 = 400
                // gold covers the 380 needed.
                GameDataManager.PlayerCurrencyGD += CommonFunction.Diamond2Gold * cost;
                SetExchangeActive(false);
                Btn1.RefreshButton();
                Btn2.RefreshButton();
                Btn3.RefreshButton();
                // The confirm popup's price is recolored too, since the player may now afford it.
                itemConfirm.RefreshButton();
            });
        }
        else
        {
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1010);
        }
    }

    /// <summary>
    /// Unity's implicit bool test skips unassigned or destroyed objects.
    /// </summary>
    private void SetConfirmActive(bool value)
    {
        if (goConfirm)
        {
            goConfirm.SetActive(value);
        }
    }

    private void SetExchangeActive(bool value)
    {
        if (goExchange)
        {
            goExchange.SetActive(value);
        }
    }
}
