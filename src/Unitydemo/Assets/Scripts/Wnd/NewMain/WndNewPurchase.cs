/*
 * Shop window that wraps ten child widgets, each built once in OnInit from its GameObject on the
 * mono: three gift panels, one special gift panel and six purchase items. Every OnOpen reruns
 * OnData, which sets the localized title, refreshes all six items and shows only the special gift
 * while hiding the other three. Both close controls route through OnClose, which plays a click
 * sound before the base close.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class WndNewPurchase : BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>
{
    private WndNewPurchaseGiftItem _gift_1;
    private WndNewPurchaseGiftItem _gift_2;
    private WndNewPurchaseGiftItem _gift_3;
    private WndNewPurchaseGiftItem2 _gift_999;
    private WndNewPurchaseItem _item_1;
    private WndNewPurchaseItem _item_2;
    private WndNewPurchaseItem _item_3;
    private WndNewPurchaseItem _item_4;
    private WndNewPurchaseItem _item_5;
    private WndNewPurchaseItem _item_6;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objClose, (obj) => { OnClose(); });
        CommonFunction.SetButtonClick(mono.objCloseBg, (obj) => { OnClose(); });
        // Wrappers exist only after this runs, so OnData before OnInit would hit null fields.
        _gift_1 = new WndNewPurchaseGiftItem(mono.objGift_1);
        _gift_2 = new WndNewPurchaseGiftItem(mono.objGift_2);
        _gift_3 = new WndNewPurchaseGiftItem(mono.objGift_3);
        _gift_999 = new WndNewPurchaseGiftItem2(mono.objGift_999);
        _item_1 = new WndNewPurchaseItem(mono.objItem_1);
        _item_2 = new WndNewPurchaseItem(mono.objItem_2);
        _item_3 = new WndNewPurchaseItem(mono.objItem_3);
        _item_4 = new WndNewPurchaseItem(mono.objItem_4);
        _item_5 = new WndNewPurchaseItem(mono.objItem_5);
        _item_6 = new WndNewPurchaseItem(mono.objItem_6);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        OnData();
    }

    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot("101_Click");
        base.OnClose();
    }

    public void OnData()
    {
        CommonFunction.SetText(mono.txtTitleName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100801));

        _item_1.SetData();
        _item_2.SetData();
        _item_3.SetData();
        _item_4.SetData();
        _item_5.SetData();
        _item_6.SetData();

        // Gift visibility is set anew on each open rather than carried over from the last one.
        _gift_1.Hide();
        _gift_2.Hide();
        _gift_3.Hide();
        _gift_999.Show();
    }
}
