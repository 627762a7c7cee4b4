/*
 * One in-app diamond pack. Awake wires the button, and SetData stores the product id and diamond
 * amount. A successful BuyProduct plays the currency effect from this item's position and grants
 * the diamonds.
 */
using System;
using UnityEngine;
using TMPro;

public class WndItemPurchaseDiamond : MonoBehaviour
{
    #region 
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtGet;
    public TextMeshProUGUI txtCost;
    public GameObject goBtn;

    private int langTitle;
    private int getDiamond;
    private string productId;

    private void Awake()
    {
        CommonFunction.SetButtonClick(goBtn, PurchaseOnClick);
    }

    private void PurchaseOnClick(UnityEngine.Object obj)
    {
        UnityIAPManeger.instance.BuyProduct(productId, () =>
        {
            WndNewMain.Instance.SetUIFXPos(transform.position, false);
            CommonFunction.ProcessingPlayerCT(getDiamond, true);
        });
    }

    public void SetData(string product, int title, int cash, int diamond)
    {
        productId = product;
        langTitle = title;
        getDiamond = diamond;

        RefreshLocalText();
        CommonFunction.SetText(txtGet, diamond.ToString());
        // A ￥ price built from cash shows until the store is ready. After that, RefreshCashText
        // puts in the store's price string, either now or from OnInitializedCallback.
        CommonFunction.SetText(txtCost, "￥" + cash);

        if (UnityIAPManeger.initializationComplete)
        {
            RefreshCashText();
        }
        else
        {
            UnityIAPManeger.instance.OnInitializedCallback += RefreshCashText;
        }
    }

    public void RefreshLocalText()
    {
        CommonFunction.SetText(txtTitle, CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(langTitle)));
    }
    /// <summary>
    /// Reads productId, so SetData must have stored it first.
    /// </summary>
    public void RefreshCashText()
    {
        CommonFunction.SetText(txtCost, UnityIAPManeger.instance.GetPriceString(productId, 1));
    }
    #endregion
}
