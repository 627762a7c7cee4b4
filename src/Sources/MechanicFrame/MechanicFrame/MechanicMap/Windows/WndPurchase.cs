/*
 * Shop panel with six diamond packs and a gift pack. On the first OnOpen each item is set up with
 * fixed arguments. Every open refreshes the gold and diamond labels and shows the panel. The
 * labels also update whenever a "RefreshCurrency" message arrives; the listener is added in Awake
 * and removed in OnDestroy. Closing hides the panel and refreshes the fight UI's event window.
 */
using UnityEngine;
using TMPro;

public class WndPurchase : MonoBehaviour
{
    /// <summary>
    /// 购买小钻石页面接口
    /// </summary>
    [Space]
    public WndItemPurchaseDiamond purchaseItem1;
    public WndItemPurchaseDiamond purchaseItem2;
    public WndItemPurchaseDiamond purchaseItem3;
    public WndItemPurchaseDiamond purchaseItem4;
    public WndItemPurchaseDiamond purchaseItem5;
    public WndItemPurchaseDiamond purchaseItem6;
    [Space]
    public WndItemPurchaseNewbieGift purchaseGift;  // 新手礼包

    [Space]
    public GameObject objParentFly;

    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtDiamond;

    [Space]
    public GameObject btnClose;

    /// <summary>
    /// Guards OnInit so the shop items are set up only once per instance.
    /// </summary>
    private bool hasInit;

    private void Awake()
    {
        CommonFunction.SetButtonClick(btnClose, OnClose);
        // Paired with the RemoveListener in OnDestroy so that a destroyed panel gets no more
        // currency updates.
        Messenger.AddListener("RefreshCurrency", SetCurrencyCT);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("RefreshCurrency", SetCurrencyCT);
    }

    void OnInit()
    {
        purchaseItem1.SetData("gem01", 2141, 6, 80);
        purchaseItem2.SetData("gem02", 2142, 30, 500);
        purchaseItem3.SetData("gem03", 2143, 68, 1200);
        purchaseItem4.SetData("gem04", 2144, 128, 2500);
        purchaseItem5.SetData("gem05", 2145, 328, 6500);
        purchaseItem6.SetData("gem06", 2146, 648, 14000);

        purchaseGift.SetData("gift01", 12, 300, 10000, 5);
    }

    public void OnOpen()
    {
        if (!hasInit)
        {
            OnInit();
            hasInit = true;
        }

        // Updates the labels on every open as well as on each message.
        SetCurrencyCT();

        gameObject.SetActive(true);
    }

    private void OnClose(GameObject obj)
    {
        gameObject.SetActive(false);
        // After hiding, the fight UI's event window is refreshed.
        GameModeManager.Instance.UIFightBase.WndEvent.Refresh();
    }

    /// <summary>
    /// 更新金币，钻石
    /// </summary>
    public void SetCurrencyCT()
    {
        CommonFunction.SetText(txtDiamond, GameDataManager.PlayerCurrencyCT.ToString());
        CommonFunction.SetText(txtGold, GameDataManager.PlayerCurrencyGD.ToString());
    }
}
