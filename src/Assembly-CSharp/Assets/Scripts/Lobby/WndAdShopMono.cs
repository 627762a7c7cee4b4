/*
 * Holds the shop window's Inspector references, grouped by Space headers into diamond, chest,
 * gold-exchange, newbie gift and daily shop sections, which WndAdShop reads through its mono.
 * Showing it as an MDI window runs WndAdShop.OnOpen and passes the view to
 * ScrollRepeater.RegistOnDrag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndAdShopMono : BaseMono
{
    #region 
    public GameObject goClose;

    [Space]
    public TextMeshProUGUI txtTitleDiamond;
    public WndItemTreasureChestMono chestDiamond;

    [Space]
    public GameObject goDiamondGrid;
    public WndItemPurchaseDiamond purchaseItem1;
    public WndItemPurchaseDiamond purchaseItem2;
    public WndItemPurchaseDiamond purchaseItem3;
    public WndItemPurchaseDiamond purchaseItem4;
    public WndItemPurchaseDiamond purchaseItem5;
    public WndItemPurchaseDiamond purchaseItem6;

    [Space]
    public GameObject goRootChest;
    public TextMeshProUGUI txtTitleBox;
    public GameObject goChest;
    public WndItemTreasureChestMono chestFree;
    public WndItemTreasureChestMono chestNormal;
    public WndItemTreasureChestMono chestEpic;
    public GameObject goChestIAP;
    public WndItemTreasureChestMono chestNormalIAP;
    public WndItemTreasureChestMono chestEpicIAP;
    public WndItemTreasureChestMono chestEpicIAP_Ten;
    public TextMeshProUGUI txtOriginal;

    [Space]
    public TextMeshProUGUI txtTitleGold;
    public WndItemDiamond2GoldMono goldItem1;
    public WndItemDiamond2GoldMono goldItem2;
    public WndItemDiamond2GoldMono goldItem3;

    [Space]
    public WndItemPurchaseNewbieGift purchaseGift;

    [Space]
    public WndItemDailyShop dailyShop;

    public override void OpenAsMdiWnd()
    {
        // OnOpen resets all item data and restarts the refresh timer each time the window is
        // shown, not only the first time.
        WndAdShop.Instance.OnOpen();

        ScrollRepeater.RegistOnDrag(this, true);
    }
    #endregion
}
