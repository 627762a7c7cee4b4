/*
 * One daily-shop slot. SetData looks up the equipment entry for a DailyShopData.Info, fills the
 * icons and count, and works out the price and currency. A click asks for confirmation, then
 * charges gold or diamonds and grants the goods. Materials always cost gold and are added as items
 * by Num, while equipment is added as a single new piece. After any successful charge, the slot is
 * marked purchased in DailyShopData and the buy view is swapped for the purchased view, which the
 * click guard checks.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndItemDailyGoods : MonoBehaviour
{

    #region 
    public TextMeshProUGUI txtName;
    public Image imgQuality;
    public Image imgIcon;
    public Image imgType;
    public TextMeshProUGUI txtNum;
    public GameObject goBuy;
    public Image imgCost;
    public TextMeshProUGUI txtCost;
    public GameObject goPurchased;
    public TextMeshProUGUI txtPurchased;

    public DailyShopData.Info Data { get; private set; }

    public EquipData Equip { get; private set; }

    /// <summary>
    /// True for materials or for offers flagged UseGold. It chooses both the cost icon and the
    /// charge path.
    /// </summary>
    public bool UseGold { get; private set; }

    public int Cost { get; private set; }

    public int Num { get; private set; }

    private void Awake()
    {
        CommonFunction.SetButtonClick(gameObject, ItemOnClick);
    }

    public void SetData(DailyShopData.Info data)
    {
        Data = data;
        Equip = RefEquipList.Instance.Get(data.Id);

        CommonFunction.SetIcon(imgIcon, Equip.IconName);
        CommonFunction.SetIcon(imgQuality, CommonFunction.GetQualityImgName(Equip.Quality));
        CommonFunction.SetIcon(imgType, CommonFunction.GetEquipTypeIcon(Equip.EquipType));

        // A count of 1 shows no text and 3 shows x3. Material icons sit 10 units higher.
        CommonFunction.SetText(txtNum, data.Num == 1 ? string.Empty : "x" + data.Num);
        imgIcon.transform.localPosition = data.IsMaterial ? Vector3.up * 10 : Vector3.zero;

        UseGold = data.IsMaterial || data.UseGold;
        CommonFunction.SetIcon(imgCost, UseGold ? "Icon_Gold" : "Icon_Diamond");
        // Price times count times discount, rounded up: Price 125, Num 1 and Discount 0.7 give
        // 87.5, shown as 88.
        Cost = Mathf.CeilToInt(Equip.Price * data.Num * data.Discount);
        CommonFunction.SetText(txtCost, Cost.ToString());

        goBuy.SetActive(!data.Purchased);
        goPurchased.SetActive(data.Purchased);

        RefreshLocalText();
    }

    public void RefreshLocalText()
    {
        CommonFunction.SetText(txtName, Equip.Name_Local);
        CommonFunction.SetText(txtPurchased, 1009);
    }

    private void ItemOnClick(UnityEngine.Object obj)
    {
        // The purchased view doubles as the sold flag, so a bought slot ignores clicks.
        if (goPurchased.activeSelf)
        {
            return;
        }

        Callback onOK = (() =>
        {
            if (UseGold)
            {
                if (CommonFunction.CanBuyByGD(Cost))
                {
                    CommonFunction.ProcessingPlayerGold(Cost, false, () =>
                    {
                        if (Data.IsMaterial)
                        {
                            CommonFunction.ProcessingPlayerItem(Data.Id.ToString(), Data.Num, true);
                        }
                        else
                        {
                            // Equipment gets a fresh key from the current time and a quantity of
                            // 1, whatever Num is.
                            CommonFunction.AddNewEquip(CommonFunction.GetNowLongTime().ToString(), Data.Id.ToString(), 1, true);
                        }
                        // DailyShopData is given the Uid, and the views are switched here so the
                        // slot shows as sold without a redraw.
                        BasePrefData<DailyShopData>.Instance.Purchased(Data.Uid);
                        goBuy.SetActive(false);
                        goPurchased.SetActive(true);
                    });
                }
                else
                {
                    // Short of gold: the gap is converted to diamonds for WndCurrencyExchange. It
                    // is cast to float so the division is not truncated before rounding up; a gap
                    // of 300 at a Diamond2Gold of 24 asks for ceil(12.5) = 13. Once the exchange
                    // callback fires, the full Cost is charged.
                    long needGD = Cost - GameDataManager.PlayerCurrencyGD;
                    WndCurrencyExchange.Instance.Show(Mathf.CeilToInt((float)needGD / CommonFunction.Diamond2Gold), () =>
                    {
                        CommonFunction.ProcessingPlayerGold(Cost, false, () =>
                        {
                            if (Data.IsMaterial)
                            {
                                CommonFunction.ProcessingPlayerItem(Data.Id.ToString(), Data.Num, true);
                            }
                            else
                            {
                                CommonFunction.AddNewEquip(CommonFunction.GetNowLongTime().ToString(), Data.Id.ToString(), 1, true);
                                Messenger.Broadcast("RefreshEquipData");
                            }
                            BasePrefData<DailyShopData>.Instance.Purchased(Data.Uid);
                            goBuy.SetActive(false);
                            goPurchased.SetActive(true);
                        });
                    });
                }
            }
            else
            {
                // Diamond offers charge Cost through ProcessingPlayerCT and run the same grant and
                // mark steps in its callback.
                CommonFunction.ProcessingPlayerCT(Cost, false, () =>
                {
                    if (Data.IsMaterial)
                    {
                        CommonFunction.ProcessingPlayerItem(Data.Id.ToString(), Data.Num, true);
                    }
                    else
                    {
                        CommonFunction.AddNewEquip(CommonFunction.GetNowLongTime().ToString(), Data.Id.ToString(), 1, true);
                    }
                    BasePrefData<DailyShopData>.Instance.Purchased(Data.Uid);
                    goBuy.SetActive(false);
                    goPurchased.SetActive(true);
                });
            }
        });

        // Language 2191 is formatted with the equipment's local name in a color tag taken from its
        // quality colour. onOK runs only from this dialog.
        WndNewConfirmation3.Instance.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2191, string.Format("<color=#{1}>{0}</color>", Equip.Name_Local, CommonFunction.ColorToHex(CommonFunction.GetQualityColor(Equip.Quality)))),
            onOK);
    }
    #endregion
}
