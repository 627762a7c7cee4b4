/*
 * Shows one currency-pack cell of the shop from the shop table entry for mono.itemId. Show does
 * not load data, so SetData must be called separately. SetData writes the buy label, amount,
 * optional bonus and store price, and keeps the entry in _currInfo for the click handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndNewPurchaseItem : BaseSubWndItem<WndNewPurchaseItemMono>
{
    RefNewShop _currInfo = null;

    public WndNewPurchaseItem(WndNewPurchaseItemMono _mono) : base(_mono)
    {
        // Existing listeners are cleared first, so wrapping the same object again does not stack a
        // second click handler.
        baseWnd.GetComponent<Button>().onClick.RemoveAllListeners();

        baseWnd.GetComponent<Button>().onClick.AddListener(() =>
        {
            MgrMusic.Instance.SoundPlayShot("101_Click");

            RefNewShop _info = _currInfo;
        });
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    public void SetData()
    {
        RefNewShop _data = BaseRefDataSingleton<RefShopList>.Instance.GetRefNewShopByItemId(mono.itemId);

        // When the lookup fails, no text changes and _currInfo keeps the entry from an earlier
        // call.
        if (_data != null)
        {
            _currInfo = _data;

            CommonFunction.SetText(mono.txtBuyName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100802));

            CommonFunction.SetText(mono.txtItemValue, _data.displayName.ToString());

            // free is a numeric string: "50" shows "+50" and "0" shows an empty bonus; int.Parse
            // throws on an empty or non-numeric value.
            if (int.Parse(_data.free) > 0)
            {
                CommonFunction.SetText(mono.txtItemValue2, "+" + _data.free.ToString());
            }
            else
            {
                CommonFunction.SetText(mono.txtItemValue2, "");
            }

            CommonFunction.SetText(mono.txtItemPrice, UnityIAPManeger.instance.GetPriceString(_data.itemId, 1));
        }
    }
}
