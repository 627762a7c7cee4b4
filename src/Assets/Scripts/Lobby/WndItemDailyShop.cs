/*
 * Shows the daily shop block. SetData collects the slots already under tranGrid once. RefreshData
 * then copies each DailyShopData entry into a slot, cloning the first slot when there are more
 * entries than slots. The countdown to the next reset is computed from a timestamp. The refresh
 * button uses up one stored refresh after a rewarded video.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class WndItemDailyShop : MonoBehaviour
{

    #region 
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtCountdown;
    public Transform tranGrid;

    public GameObject btnRefresh;
    public TextMeshProUGUI txtRefresh;

    private List<WndItemDailyGoods> goods;

    public void Start()
    {
        // Paired with the removal in OnDestroy, so a destroyed shop gets no more language events.
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);

        CommonFunction.SetButtonClick(btnRefresh, RefreshOnClick);
    }
   
    public void OnDestroy()
    {
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
    }

    public void SetData()
    {
        if (GameDataManager.IsUnLockChest)
        {
            if (goods == null)
            {
                goods = new List<WndItemDailyGoods>(tranGrid.GetComponentsInChildren<WndItemDailyGoods>());
            }
            RefreshData();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetLocalText()
    {
        // Countdown receives the timestamp through the callback. The refresh text shows the uses
        // left against DailyShopData.RefreshCount.
        MgrNewMain.instance.OnGetNetWebTimeStamp(Countdown, false);
        CommonFunction.SetText(txtTitle, 2187);
        CommonFunction.SetText(txtRefresh, 2189, BasePrefData<DailyShopData>.Instance.Count, DailyShopData.RefreshCount);
    }

    public void RefreshLocalText()
    {
        foreach (WndItemDailyGoods item in goods)
        {
            item.RefreshLocalText();
        }

        SetLocalText();
    }

    public void Countdown(long dt)
    {
        // Remaining seconds are 86400 minus dt % 86400 minus 28800, with a day added when the
        // result is negative. At dt % 86400 = 0 this gives 57600; at 60000 it gives -2400, which
        // becomes 84000.
        int remaining = 86400 - (int)dt % 86400 - 28800;
        if (remaining < 0)
        {
            remaining += 86400;
        }
        CommonFunction.SetText(txtCountdown, 2188, CommonFunction.ParseSecondsToString(remaining));
    }

    public void RefreshData()
    {
        var data = BasePrefData<DailyShopData>.Instance.Data;
        for (int i = 0; i < data.Count; i++)
        {
            GetWndItem(i).SetData(data[i]);
        }

        SetLocalText();
    }

    private WndItemDailyGoods GetWndItem(int index)
    {
        if (index < goods.Count)
        {
            return goods[index];
        }

        // Needs at least one slot under tranGrid to clone. New slots are parented to the grid and
        // kept for reuse.
        var item = Instantiate(goods[0]);
        item.transform.SetParent(tranGrid);
        goods.Add(item);

        return item;
    }

    private void RefreshOnClick(UnityEngine.Object obj)
    {
        // With no refreshes left, a hint shows and no ad plays.
        if (BasePrefData<DailyShopData>.Instance.Count == 0)
        {
            WndNewHint.Instance.Show(2190);
            return;
        }
        AdsManager.instance.ShowRewardVideo(ADType.Ads_RefreshDaliyShop, () => 
        {
            BasePrefData<DailyShopData>.Instance.Count--;
            BasePrefData<DailyShopData>.Instance.Refresh();
            RefreshData();
        });
    }
    #endregion
}
