/*
 * A single-purchase starter bundle. SetData hides the item when PlayerPrefs holds 1 under the
 * product id. Otherwise it stores the diamond, gold and revive amounts and fills the texts, with a
 * placeholder price and a struck-out original price. A successful purchase grants all three
 * rewards, raises that PlayerPrefs counter and hides the item, so a later SetData that finds a
 * count of 1 keeps it hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndItemPurchaseNewbieGift : MonoBehaviour
{
    #region 
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtTip;
    public TextMeshProUGUI txtDiamond;
    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtReborn;
    public GameObject goBtnPurchase;
    public TextMeshProUGUI txtCost;
    public TextMeshProUGUI txtOriginal;

    private int getDiamond;
    private int getGold;
    private int getReborn;
    private string productId;

    private void Awake()
    {
        CommonFunction.SetButtonClick(goBtnPurchase, PurchaseOnClick);
    }

    private void PurchaseOnClick(UnityEngine.Object obj)
    {
        UnityIAPManeger.instance.BuyProduct(productId, () =>
        {
            WndNewMain.Instance.SetUIFXPos(Vector3.zero, true);
            CommonFunction.ProcessingPlayerCT(getDiamond, true);
            CommonFunction.ProcessingPlayerGold(getGold, true);
            // Revives are added straight to GameDataManager.ReviveFree, not through a processing
            // helper.
            GameDataManager.ReviveFree += getReborn;

            PlayerPrefs.SetInt(productId, PlayerPrefs.GetInt(productId, 0) + 1);

            gameObject.SetActive(false);
        });
    }

    public void SetData(string product, int cash, int diamond, int gold, int reborn)
    {
        if (PlayerPrefs.GetInt(product, 0) == 1)
        {
            gameObject.SetActive(false);
            return;
        }

        productId = product;
        getDiamond = diamond;
        getGold = gold;
        getReborn = reborn;

        RefreshLocalText();
        CommonFunction.SetText(txtDiamond, "x" + getDiamond);
        CommonFunction.SetText(txtGold, "x" + getGold);
        CommonFunction.SetText(txtReborn, "x" + getReborn);
        CommonFunction.SetText(txtCost, "￥" + cash);
        // The original price is four times cash inside a TextMeshPro strikethrough tag, so cash 6
        // shows ￥24 crossed out.
        CommonFunction.SetText(txtOriginal, string.Format("<s color=@FF0000>{0}</s>", "￥" + (cash * 4)));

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
        CommonFunction.SetText(txtTitle, 2139);
        // Language 2140 is formatted with the three stored amounts, so it needs a prior SetData.
        CommonFunction.SetText(txtDesc, 2140, getDiamond, getGold, getReborn);
        CommonFunction.SetText(txtTip, 2165);
    }

    public void RefreshCashText()
    {
        CommonFunction.SetText(txtCost, UnityIAPManeger.instance.GetPriceString(productId, 1));
        // Store prices replace both placeholders. The original price passes 4 as the second
        // argument, to match the cash * 4 placeholder.
        CommonFunction.SetText(txtOriginal, string.Format("<s color=@FF0000>{0}</s>", UnityIAPManeger.instance.GetPriceString(productId, 4)));
    }
    #endregion
}
