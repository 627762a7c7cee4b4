/*
 * Wraps one diamond-to-gold offer. SetData stores the gold, language id and diamond price and
 * fills the texts. A click asks for confirmation, reports the trade, spends the diamonds and
 * grants the gold.
 */
using UnityEngine;

public class WndItemDiamond2Gold : BaseWndItem<WndItemDiamond2GoldMono>
{
    #region 
    private int intLang;
    private int intDiamond;
    private int intGold;
    public WndItemDiamond2Gold(WndItemDiamond2GoldMono _mono) : base(_mono)
    {
        CommonFunction.SetButtonClick(mono.goBtn, ItemOnClick);
    }

    public void RefreshLocalText()
    {
        CommonFunction.SetText(mono.txtDesc, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(intLang));
    }

    public void SetData(int gold, int lang, int diamond)
    {
        intLang = lang;
        intGold = gold;
        intDiamond = diamond;

        RefreshLocalText();
        CommonFunction.SetText(mono.txtGold, intGold.ToString());
        CommonFunction.SetText(mono.txtDiamond, intDiamond.ToString());
    }

    private void ItemOnClick(UnityEngine.GameObject obj)
    {
        // The prompt formats language 1203 with the diamond amount, then the gold amount. The gold
        // is granted only inside the callback of the diamond charge, which is made with false.
        WndNewConfirmation3.Instance.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1203, intDiamond.ToString(), intGold.ToString()), () =>
        {
            EventReportManager.Ins.Report(ReportType.Shop_DiamondToGold, intDiamond.ToString());
            CommonFunction.ProcessingPlayerCT(intDiamond, false, () =>
            {
                WndNewMain.Instance.SetUIFXPos(mono.transform.position, false);
                CommonFunction.ProcessingPlayerGold(intGold, true, null);
            });
        });
    }
    #endregion
}
