/*
 * Runs the lobby shop window. OnInit wraps the view's widgets in chest and gold-exchange item
 * objects and creates a paused timer. OnOpen fills those objects with fixed prices and counts,
 * then starts the timer. Each time the timer completes it calls RefreshChestState, which fetches a
 * network timestamp, refills the daily ad counts, works out the remaining cool-downs and updates
 * the daily shop countdown. The ad chest handlers play a rewarded video, then store the new open
 * time and the lowered count in GameDataManager before refreshing again, so counts and cool-downs
 * live there and not in this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndAdShop : BaseWndSingleton<WndAdShop, WndAdShopMono>
{
    #region 
    private WndItemTreasureChest chestDiamond;
    private WndItemTreasureChest chestFree;
    private WndItemTreasureChest chestNormal;
    private WndItemTreasureChest chestEpic;
    private WndItemTreasureChest chestEpicTen;
    private WndItemDiamond2Gold item1;
    private WndItemDiamond2Gold item2;
    private WndItemDiamond2Gold item3;

    /// <summary>
    /// Shared by OnInit, OnOpen and RefreshChestState; RefreshChestState deletes it once wnd is
    /// null.
    /// </summary>
    private Timer timer;

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.goClose, obj => OnClose());

        item1 = new WndItemDiamond2Gold(mono.goldItem1);
        item2 = new WndItemDiamond2Gold(mono.goldItem2);
        item3 = new WndItemDiamond2Gold(mono.goldItem3);

        // RefreshChestState is the completion handler. The timer is paused at once so it cannot
        // tick before OnOpen has called SetData on the chests.
        timer = Timer.AddTimer(1, "ShopTicker", true, false).OnCompleted(RefreshChestState);
        timer.IsPause = true;

        // The Unity object checks skip any of these three references that are unassigned in the
        // view.
        if (mono.goDiamondGrid)
        {
            mono.goDiamondGrid.SetActive(false);
        }
        if (mono.purchaseGift)
        {
            mono.purchaseGift.gameObject.SetActive(false);
        }
        if (mono.goChestIAP)
        {
            mono.goChestIAP.SetActive(false);
        }

        // The diamond and free chests only answer the ad button. chestNormal only answers the paid
        // open button, and checks key 1. chestEpic has both buttons, and RefreshEpicState decides
        // which one is visible.
        chestDiamond = new WndItemTreasureChest(mono.chestDiamond);
        chestDiamond.AdOpenEvent = DiamondChestOnClick;

        chestFree = new WndItemTreasureChest(mono.chestFree);
        chestFree.AdOpenEvent = FreeChestOnClick;

        chestNormal = new WndItemTreasureChest(mono.chestNormal);
        chestNormal.OpenEvent = NormalChestOnClick;
        chestNormal.SetKeyData("Icon_Key_1", HaveNormalChestKey);

        chestEpic = new WndItemTreasureChest(mono.chestEpic);
        chestEpic.AdOpenEvent = FreeEpicChestOnClick;
        chestEpic.OpenEvent = EpicChestOnClick;
        chestEpic.SetKeyData("Icon_Key_2", HaveEpicChestKey);
    }

    /// <summary>
    /// Must add and remove the same three handlers. RefreshKeyState receives the key number.
    /// </summary>
    protected override void AddListener()
    {
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
        Messenger<int>.AddListener("RefreshKeyState", RefreshKeyState);
        Messenger.AddListener("RefreshGuarantState", RefreshGuarantState);
    }
    protected override void RemoveListener()
    {
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
        Messenger<int>.RemoveListener("RefreshKeyState", RefreshKeyState);
        Messenger.RemoveListener("RefreshGuarantState", RefreshGuarantState);
    }

    private void RefreshLocalText()
    {
        CommonFunction.SetText(mono.txtTitleDiamond, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(1054));
        CommonFunction.SetText(mono.txtTitleBox, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2004));
        CommonFunction.SetText(mono.txtTitleGold, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.GetNewLanguage(2013));

        item1.RefreshLocalText();
        item2.RefreshLocalText();
        item3.RefreshLocalText();

        chestDiamond.RefreshLocalText();
        chestFree.RefreshLocalText();
        chestNormal.RefreshLocalText();
        chestEpic.RefreshLocalText();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // SetData runs on every open, before RefreshLocalText and RefreshChestState, so both read
        // this opening's values. The 120 and 259200 here match the cool times that
        // RefreshChestState passes on.
        chestDiamond.SetData(2000, 40, 2003, 120, 2001, GameDataManager.DiamondChestCount);
        chestFree.SetData(2005, 2007, 0, 2003, 120, 2009, GameDataManager.FreeGoldChestCount);
        chestNormal.SetData(2005, 2007, 60, 0, 0, 0, 0);
        chestEpic.SetData(2006, 2008, 300, 2011, 259200, 0, GameDataManager.EpicChestCount);

        // From the signature (gold, lang, diamond): 60 diamonds buy 1440 gold, 200 buy 4320 and
        // 500 buy 12960.
        item1.SetData(1440, 2014, 60);
        item2.SetData(4320, 2015, 200);
        item3.SetData(12960, 2016, 500);

        mono.dailyShop.SetData();

        CommonFunction.SetObjActive(mono.goRootChest, GameDataManager.IsUnLockChest);

        RefreshLocalText();

        RefreshChestState();

        timer.IsPause = false;
    }

    public void RefreshChestState()
    {
        // The timer outlives the window, so once wnd is null a tick deletes its own timer instead
        // of touching UI that no longer exists.
        if (wnd == null)
        {
            Timer.DelTimer(timer);
            return;
        }

        // Every state below is worked out from the server timestamp dt inside this callback.
        MgrNewMain.instance.OnGetNetWebTimeStamp(dt =>
        {
            // Daily refill: a count below 5 goes back to 5 once GetDays reports at least one day
            // since that chest's last open time. The free chest below follows the same rule.
            if (GameDataManager.DiamondChestCount < 5 && IsNextDay(dt, GameDataManager.DiamondChestTime))
            {
                GameDataManager.DiamondChestCount = 5;
            }
            RefreshState(chestDiamond, dt, GameDataManager.DiamondChestCount, GameDataManager.DiamondChestTime, 120);

            if (GameDataManager.FreeGoldChestCount < 5 && IsNextDay(dt, GameDataManager.FreeGoldChestTime))
            {
                GameDataManager.FreeGoldChestCount = 5;
            }
            RefreshState(chestFree, dt, GameDataManager.FreeGoldChestCount, GameDataManager.FreeGoldChestTime, 120);

            // The epic chest has no daily refill. Its single free use returns when its cool time
            // runs out, inside RefreshEpicState.
            RefreshEpicState(dt, GameDataManager.EpicChestTime, 259200);

            // When DailyShopData reports a timeout for dt, the shop's slots are redrawn before the
            // countdown is updated.
            if (BasePrefData<DailyShopData>.Instance.IsTimeOut(dt))
            {
                mono.dailyShop.RefreshData();
            }
            mono.dailyShop.Countdown(dt);
        }, true);
    }

    private bool IsNextDay(long now, long openTime)
    {
        return CommonFunction.GetDays(now, openTime) >= 1;
    }

    /// <summary>
    /// Turns elapsed time into remaining cool-down. With openTime 1000, dt 1050 and coolTime 120,
    /// 50 have passed and 70 remain; at dt 1120 or later the result is 0.
    /// </summary>
    private void RefreshState(WndItemTreasureChest chest, long dt, int freeCount, long openTime, int coolTime)
    {
        long ret = dt - openTime;
        if (ret >= coolTime)
        {
            ret = 0;
        }
        else
        {
            ret = coolTime - ret;
        }
        chest.RefreshState((int)ret, freeCount);
    }

    private void RefreshEpicState(long dt, long openTime, int coolTime)
    {
        // Unlike RefreshState, reaching the cool time writes EpicChestCount back to 1, so any
        // refresh restores the free use. With a count above 0 the ad button shows and the open
        // button hides; at 0 it is the other way round.
        long ret = dt - openTime;
        if (ret >= coolTime)
        {
            ret = 0;
            GameDataManager.EpicChestCount = 1;
        }
        else
        {
            ret = coolTime - ret;
        }

        chestEpic.RefreshState((int)ret, GameDataManager.EpicChestCount);
        var isFree = GameDataManager.EpicChestCount > 0;
        CommonFunction.SetObjActive(chestEpic.mono.goBtnAdOpen, isFree);
        CommonFunction.SetObjActive(chestEpic.mono.goBtnOpen, !isFree);
    }

    private void DiamondChestOnClick()
    {
        // With no uses left, a hint is shown and no ad plays.
        if (GameDataManager.DiamondChestCount <= 0)
        {
            WndNewHint.Instance.Show(2017);
            return;
        }
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeChestSilver, () =>
        {
            // The count and open time are written before RefreshChestState runs, so the new
            // cool-down shows at once. The reward goes to ProcessingPlayerCT with true, the same
            // flag the purchase callbacks use when they grant diamonds.
            MgrNewMain.instance.OnGetNetWebTimeStamp(dt =>
            {
                GameDataManager.DiamondChestCount--;
                GameDataManager.DiamondChestTime = dt;

                WndNewMain.Instance.SetUIFXPos(mono.chestDiamond.transform.position, false);
                CommonFunction.ProcessingPlayerCT(chestDiamond.Diamond, true);

                RefreshChestState();
            }, true);
        });
    }

    private void FreeChestOnClick()
    {
        if (GameDataManager.FreeGoldChestCount <= 0)
        {
            WndNewHint.Instance.Show(2017);
            return;
        }
        // Same flow as DiamondChestOnClick, except the reward opens through
        // WndChestReward.OpenChest with 1 and chestFree.Diamond.
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeDiamond, () =>
        {
            MgrNewMain.instance.OnGetNetWebTimeStamp(dt =>
            {
                GameDataManager.FreeGoldChestCount--;
                GameDataManager.FreeGoldChestTime = dt;

                WndChestReward.Instance.OpenChest(1, chestFree.Diamond, 1, true);
                RefreshChestState();
            }, true);
        });
    }

    private void NormalChestOnClick()
    {
        // A held key is used first. Without one, the chest's diamond price goes to
        // ProcessingPlayerCT with false, and the chest opens only from that call's callback.
        if (HaveNormalChestKey())
        {
            WndChestReward.Instance.OpenChestByKey(1, true);
        }
        else
        {
            CommonFunction.ProcessingPlayerCT(chestNormal.Diamond, false, () =>
            {
                WndChestReward.Instance.OpenChest(1, chestNormal.Diamond, 1);
            });
        }
    }

    private bool HaveNormalChestKey()
    {
        return GameDataManager.ChestKey_1 > 0;
    }

    private void FreeEpicChestOnClick()
    {
        // Does nothing at zero uses. Here OpenChest gets 0 where the paid paths pass the chest's
        // Diamond.
        if (GameDataManager.EpicChestCount > 0)
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeChestGlory, () =>
            {
                MgrNewMain.instance.OnGetNetWebTimeStamp(dt =>
                {
                    GameDataManager.EpicChestTime = dt;
                    GameDataManager.EpicChestCount--;
                    WndChestReward.Instance.OpenChest(2, 0, 1, true);
                    RefreshChestState();
                }, true);
            });
        }
    }

    private void EpicChestOnClick()
    {
        if (HaveEpicChestKey())
        {
            WndChestReward.Instance.OpenChestByKey(2, true);
        }
        else
        {
            CommonFunction.ProcessingPlayerCT(chestEpic.Diamond, false, () =>
            {
                WndChestReward.Instance.OpenChest(2, chestEpic.Diamond, 1);
            });
        }
    }

    private bool HaveEpicChestKey()
    {
        return GameDataManager.ChestKey_2 > 0;
    }

    private void RefreshKeyState(int key)
    {
        // Skipped while the window is closed. Key 2 refreshes the epic chest and key 1 the normal
        // chest; any other value does nothing.
        if (wnd == null)
        {
            return;
        }

        if (chestEpic != null && key == 2)
        {
            chestEpic.RefreshKeyState();
        }

        if (chestNormal != null && key == 1)
        {
            chestNormal.RefreshKeyState();
        }
    }

    private void RefreshGuarantState()
    {
        chestEpic.RefreshGuarantState(2148, GameDataManager.EpicChestGuarant);

        if (chestEpicTen != null)
        {
            chestEpicTen.RefreshGuarantState(2150);
        }
    }

    private void NormalChestFreeOpen()
    {
        // Free uses come first. With neither a free use nor key 1, nothing happens.
        if (GameDataManager.FreeGoldChestCount > 0)
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeDiamond, () =>
            {
                MgrNewMain.instance.OnGetNetWebTimeStamp(dt =>
                {
                    GameDataManager.FreeGoldChestCount--;
                    GameDataManager.FreeGoldChestTime = dt;

                    WndChestReward.Instance.OpenChest(1, chestNormal.Diamond, 1, true);
                    RefreshChestState();
                }, true);
            });
        }
        else if (GameDataManager.ChestKey_1 > 0)
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeDiamond, () =>
            {
                MgrNewMain.instance.OnGetNetWebTimeStamp(dt =>
                {
                    WndChestReward.Instance.OpenChestByKey(1);
                    RefreshChestState();
                }, true);
            });
        }
    }

    private void NormalChestOpen()
    {
        CommonFunction.ProcessingPlayerCT(chestNormal.Diamond, false, () =>
        {
            WndChestReward.Instance.OpenChest(1, chestNormal.Diamond, 1);
        });
    }

    private void EpicChestTenOpen()
    {
        CommonFunction.ProcessingPlayerCT(chestEpicTen.Diamond, false, () =>
        {
            WndChestReward.Instance.OpenChest_Ten(2);
        });
    }
    #endregion
}
