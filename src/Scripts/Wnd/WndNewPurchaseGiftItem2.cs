/*
 * Fills the single special-offer gift cell from the gift table entry for mono.itemId. Show calls
 * OnData, which hides the cell when no entry exists and otherwise sets the store price. For entry
 * id 999 it then hides the cell when GameDataGiftHadBuy999 equals 1, or writes the localized
 * title, a fixed name text, a "+600%" label and the tip text. Other ids only receive the price.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WndNewPurchaseGiftItem2 : BaseSubWndItem<WndNewPurchaseGiftItemMono2>
{
    public WndNewPurchaseGiftItem2(WndNewPurchaseGiftItemMono2 _mono) : base(_mono)
    {
        // The click handler plays the click sound and looks up the gift entry for the cell's
        // current item id.
        CommonFunction.SetButtonClick(mono.btnGiftBuy, obj =>
        {
            MgrMusic.Instance.SoundPlayShot("101_Click");

            RefNewGift _info = BaseRefDataSingleton<RefGiftList>.Instance.GetRefNewGiftByItemId(mono.itemId);

        });
    }

    public override void Show()
    {
        base.Show();

        OnData();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    public void OnData()
    {
        RefNewGift _info = BaseRefDataSingleton<RefGiftList>.Instance.GetRefNewGiftByItemId(mono.itemId);

        if (_info != null)
        {
            // The price is set before the id check, so any found entry shows it; it uses
            // mono.itemId, not the entry's own itemId.
            CommonFunction.SetText(mono.txtGiftBuyPrice, UnityIAPManeger.instance.GetPriceString(mono.itemId, 1));

            int _id = _info.id;

            switch (_id)
            {
                case 999:
                    
                    if (GameDataManager.GameDataGiftHadBuy999 == 1)
                    {
                        Hide();
                    }
                    else
                    {
                        // English uses description and Chinese2 uses chinese2; Chinese and any
                        // other language fall back to displayName.
                        if (GameDataManager.SystemLanguage == "Chinese")
                        {
                            CommonFunction.SetText(mono.txtGiftTitle_Language, _info.displayName);
                        }
                        else if (GameDataManager.SystemLanguage == "English")
                        {
                            CommonFunction.SetText(mono.txtGiftTitle_Language, _info.description);
                        }
                        else if (GameDataManager.SystemLanguage == "Chinese2")
                        {
                            CommonFunction.SetText(mono.txtGiftTitle_Language, _info.chinese2);
                        }
                        else
                        {
                            CommonFunction.SetText(mono.txtGiftTitle_Language, _info.displayName);
                        }

                        CommonFunction.SetText(mono.txtGiftName_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(200705));
                        CommonFunction.SetText(mono.txtGiftTips_1, "+600%");
                        CommonFunction.SetText(mono.txtGiftTips_2, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(100808));
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            Hide();
        }
    }
}
