/*
 * Odds display window. On each open it sets the title and tells its six WndNewChanceItem rows to
 * redraw from values serialized on their monos; closing plays the click sound. The rows keep no
 * state of their own: the item id set in the editor picks the language caption, and the value is
 * shown as a percentage.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class WndNewChance : BaseWndSingleton<WndNewChance, WndNewChanceMono>
{
    private WndNewChanceItem _item_1;
    private WndNewChanceItem _item_2;
    private WndNewChanceItem _item_3;
    private WndNewChanceItem _item_4;
    private WndNewChanceItem _item_5;
    private WndNewChanceItem _item_6;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.btnClose, delegate (GameObject obj)
        {
            OnClose();
        });
        _item_1 = new WndNewChanceItem(mono.item_1);
        _item_2 = new WndNewChanceItem(mono.item_2);
        _item_3 = new WndNewChanceItem(mono.item_3);
        _item_4 = new WndNewChanceItem(mono.item_4);
        _item_5 = new WndNewChanceItem(mono.item_5);
        _item_6 = new WndNewChanceItem(mono.item_6);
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
    private void OnData()
    {
        CommonFunction.SetText(mono.txtTitle, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1080));

        _item_1.SetData();
        _item_2.SetData();
        _item_3.SetData();
        _item_4.SetData();
        _item_5.SetData();
        _item_6.SetData();
    }
}

public class WndNewChanceItem : BaseSubWndItem<WndNewChanceItemMono>
{
    public WndNewChanceItem(WndNewChanceItemMono _mono) : base(_mono)
    {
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
        // itemId doubles as the language key for the caption. Ids 1054 and 1002 get a fixed
        // quantity suffix, "x20" and "x4". An id that matches no case leaves the caption text as
        // it was.
        switch (mono.itemId)
        {
            case 1051:
            case 1052:
            case 1053:
            case 1055:
            CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(mono.itemId));
                break;
            case 1054:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(mono.itemId) + "x20");
                break;
            case 1002:
                CommonFunction.SetText(mono.txtItemName, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(mono.itemId) + "x4");
                break;
        }

        // itemValue is shown unscaled with a percent sign; for example, 15 renders as "15%".
        CommonFunction.SetText(mono.txtItemValue, mono.itemValue + "%");
    }
}
