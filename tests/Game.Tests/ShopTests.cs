/*
 * Exercises the lobby's paid features: the daily shop, gold bags, store purchases, the season
 * pass, ad-rewarded diamonds, speed-up, tickets, and the hero unlock and upgrade windows. Each
 * test seeds GameDataManager or a saved daily-shop entry, starts the lobby, and opens a page
 * through OpenPage or a window singleton. It then presses buttons with Lobby.Click and asserts
 * balances, saved data and which windows are showing. StartInShop writes its daily-shop JSON into
 * PlayerPrefs before Lobby.Start, so the shop shows those two goods. Diamond (PlayerCurrencyCT)
 * and gold (PlayerCurrencyGD) balances are set after Lobby.Start, and every test ends with an
 * empty exception list.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>A returning player past the tutorial (chests and daily shop unlocked) whose saved daily shop holds 10 material stones for gold and a ring for diamonds.</summary>
        private static WndAdShopMono StartInShop()
        {
            GameDataManager.RetryInitData = 0;
            GameDataManager.IsUnLockChest = true;
            // Stamping the entry now, with the full RefreshCount, is what the refresh test reads
            // as 3/3 refreshes left.
            DailyShopData saved = new DailyShopData { Timespan = CommonFunction.GetLongTime(DateTime.Now), Count = DailyShopData.RefreshCount };
            // Uid 0 is ten of item 3001, paid in gold at full price; the shop later shows its cost
            // as 100.
            saved.Data.Add(new DailyShopData.Info { Uid = 0, Id = 3001, Num = 10, Discount = 1f, IsMaterial = true, UseGold = true });
            // Uid 1 is one ring, item 40001, at Discount 0.9; the shop later shows its cost as 90
            // diamonds.
            saved.Data.Add(new DailyShopData.Info { Uid = 1, Id = 40001, Num = 1, Discount = 0.9f });
            PlayerPrefs.SetString("DailyShopData", JsonUtility.ToJson(saved));
            Lobby.Start();
            // The SHOP page is opened only after the lobby starts, so its grid is built from the
            // saved entry.
            OpenPage("SHOP");
            return WndAdShop.Instance.mono;
        }

        /// <summary>
        /// Returns the grid entry whose data Id matches. First throws when no entry has that Id, so
        /// a missing good fails the test at once.
        /// </summary>
        private static WndItemDailyGoods Goods(WndAdShopMono shop, int id)
        {
            return shop.dailyShop.tranGrid.GetComponentsInChildren<WndItemDailyGoods>().First(g => g.Data.Id == id);
        }

        /// <summary>
        /// Requires the hint window to be showing with exactly this message, for example "钻石不足"
        /// when diamonds run short.
        /// </summary>
        private static void AssertHint(string text)
        {
            Assert.True(WndNewHint.Instance.mono.gameObject.activeSelf);
            Assert.Equal(text, WndNewHint.Instance.mono.txtMessage.text);
        }

        [Fact]
        public void TheDailyShopSellsAnItemForDiamondsOnce()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = StartInShop();
            GameDataManager.PlayerCurrencyCT = 100;
            WndItemDailyGoods ring = Goods(shop, 40001);
            Assert.Equal("每日商店", shop.dailyShop.txtTitle.text);
            Assert.Equal("金戒指", ring.txtName.text);
            // The ring costs 90 diamonds against a balance of 100.
            Assert.Equal("90", ring.txtCost.text);

            Click(ring);
            Assert.Equal("购买<color=#59D959>金戒指</color>？", WndNewConfirmation3.Instance.mono.txtMessage.text);
            Click(WndNewConfirmation3.Instance.mono.btnYes);
            // Buying the same ring a second time must not charge again. The balance ends at 100 −
            // 90 = 10, and exactly one equipment entry has EquipId 40001.
            Click(ring);
            Click(WndNewConfirmation3.Instance.mono.btnYes);

            Assert.Equal(10, GameDataManager.PlayerCurrencyCT);
            Assert.Single(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).GetKeys(), id => JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).Get(id).Get("EquipId").GetInt() == 40001);
            Assert.True(ring.goPurchased.activeSelf);
            Assert.False(ring.goBuy.activeSelf);
            // The purchased flag must also be saved into the daily-shop JSON in PlayerPrefs, not
            // just shown on screen.
            Assert.Contains("\"Purchased\":true", PlayerPrefs.GetString("DailyShopData"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EquipmentBoughtInTheDailyShopIsInTheBagAtOnce()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // Equipment is unlocked and its tutorial marked done before the lobby starts. The
            // EQUIP page is then visited for ten steps, so the bag must show the ring right after
            // the purchase without being reopened.
            GameDataManager.IsUnLockEquip = true;
            GameDataManager.SetInt("ToutorialEquipOver", 1);
            WndAdShopMono shop = StartInShop();
            GameDataManager.PlayerCurrencyCT = 100;
            OpenPage("EQUIP");
            EngineHost.Run(10);
            OpenPage("SHOP");

            Click(Goods(shop, 40001));
            Click(WndNewConfirmation3.Instance.mono.btnYes);

            // The check looks for an active bag entry whose data Id is 40001.
            Assert.Contains(BaseWndSingleton<WndNewEquip, WndNewEquipMono>.Instance.mono.lstItem, i => i.gameObject.activeSelf && i.data.Data.Id == 40001);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TooFewDiamondsForADailyItemShowsAHintAndBuysNothing()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = StartInShop();
            // 89 is one diamond below the ring's 90.
            GameDataManager.PlayerCurrencyCT = 89;
            WndItemDailyGoods ring = Goods(shop, 40001);

            Click(ring);
            Click(WndNewConfirmation3.Instance.mono.btnYes);

            AssertHint("钻石不足");
            Assert.Equal(89, GameDataManager.PlayerCurrencyCT);
            Assert.False(ring.goPurchased.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TooLittleGoldForADailyItemOffersTheDiamondExchangeThenBuysIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = StartInShop();
            // 40 gold against a cost of 100 leaves a shortfall of 60, and the exchange window asks
            // 3 diamonds to cover it.
            GameDataManager.PlayerCurrencyGD = 40;
            GameDataManager.PlayerCurrencyCT = 10;
            WndItemDailyGoods stones = Goods(shop, 3001);
            Assert.Equal("100", stones.txtCost.text);

            Click(stones);
            Click(WndNewConfirmation3.Instance.mono.btnYes);
            WndCurrencyExchangeMono exchange = WndCurrencyExchange.Instance.mono;
            Assert.True(exchange.gameObject.activeSelf);
            Assert.Equal("3", exchange.txtCost.text);
            // After the exchange, diamonds fall to 10 − 3 = 7 and gold ends at 40 + 3 ×
            // Diamond2Gold − 100, since the stones are paid from the exchanged gold. The stone
            // count rises from the 136 the assertion expects to 146.
            Click(exchange.btnExchange);

            Assert.False(exchange.gameObject.activeSelf);
            Assert.Equal(7, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(40 + 3 * CommonFunction.Diamond2Gold - 100, GameDataManager.PlayerCurrencyGD);
            Assert.Equal(136 + 10, CommonFunction.GetPlayerItemCount("3001"));
            Assert.True(stones.goPurchased.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void RefreshingTheDailyShopWatchesAnAdForNewGoodsUntilTheDailyCountRunsOut()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = StartInShop();
            // The refresh counter starts at 3 of 3.
            Assert.Equal("刷新次数:3/3", shop.dailyShop.txtRefresh.text);

            // One refresh uses up a count and replaces the goods. The list keeps ItemCount
            // entries, the discounted ring is gone, and each shown name matches the equipment
            // table's local name for its Id.
            Click(shop.dailyShop.btnRefresh);

            Assert.Equal("刷新次数:2/3", shop.dailyShop.txtRefresh.text);
            Assert.Equal(DailyShopData.ItemCount, BasePrefData<DailyShopData>.Instance.Data.Count);
            Assert.DoesNotContain(BasePrefData<DailyShopData>.Instance.Data, i => i.Id == 40001 && i.Discount == 0.9f);
            foreach (WndItemDailyGoods goods in shop.dailyShop.tranGrid.GetComponentsInChildren<WndItemDailyGoods>())
            {
                Assert.Equal(RefEquipList.Instance.Get(goods.Data.Id).Name_Local, goods.txtName.text);
            }
            // Of three more presses, two take the counter from 2 to 0. The last, with none left,
            // shows the hint and leaves Count at 0.
            Click(shop.dailyShop.btnRefresh);
            Click(shop.dailyShop.btnRefresh);
            Click(shop.dailyShop.btnRefresh);

            Assert.Equal("刷新次数:0/3", shop.dailyShop.txtRefresh.text);
            AssertHint("今日刷新次数已用完");
            Assert.Equal(0, BasePrefData<DailyShopData>.Instance.Count);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DiamondsBuyABagOfGoldInTheShop()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = StartInShop();
            GameDataManager.PlayerCurrencyCT = 100;
            long gold = GameDataManager.PlayerCurrencyGD;
            // The first bag sells 1440 gold for 60 diamonds.
            Assert.Equal("1440", shop.goldItem1.txtGold.text);
            Assert.Equal("60", shop.goldItem1.txtDiamond.text);
            Assert.Equal("一堆金币", shop.goldItem1.txtDesc.text);

            Click(shop.goldItem1.goBtn);
            Assert.Equal("花费60钻石兑换1440金币？", WndNewConfirmation3.Instance.mono.txtMessage.text);
            Click(WndNewConfirmation3.Instance.mono.btnYes);

            // Diamonds fall to 100 − 60 = 40 and gold rises by 1440, and the main window's gold
            // text shows the new total.
            Assert.Equal(40, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(gold + 1440, GameDataManager.PlayerCurrencyGD);
            Assert.Equal((gold + 1440).ToString(), WndNewMain.Instance.mono.txtGold.text);
            // The second bag costs more than the 40 diamonds left. It is refused with the hint,
            // and both balances stay the same.
            Click(shop.goldItem2.goBtn);
            Click(WndNewConfirmation3.Instance.mono.btnYes);

            AssertHint("钻石不足");
            Assert.Equal(40, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(gold + 1440, GameDataManager.PlayerCurrencyGD);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// Presses the scroll button whose ParamKey matches, searching every ScrollButton under the
        /// parent of the first button. First throws when no button has the key.
        /// </summary>
        private static void OpenPage(string key)
        {
            Click(ScrollPanel.instance.btnItem.transform.parent.GetComponentsInChildren<ScrollButton>().First(b => b.Data.ParamKey == key));
        }

        [Fact]
        public void AStorePurchaseStaysRefusedWhileUnpaidAndIsGrantedOncePaid()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            int diamonds = GameDataManager.PlayerCurrencyCT;
            long gold = GameDataManager.PlayerCurrencyGD;
            // The purchase panel is made as a placeholder object and opened by hand, not through
            // the lobby.
            WndPurchase panel = EngineHost.CreatePlaceholder<WndPurchase>("PurchasePanel");
            panel.OnOpen();
            Assert.Equal("x300", panel.purchaseGift.txtDiamond.text);

            // Pressing the buy buttons only starts a payment. Ten steps later nothing has been
            // granted and the gift is still showing.
            Click(panel.purchaseItem3.goBtn);
            Click(panel.purchaseGift.goBtnPurchase);
            EngineHost.Run(10);

            Assert.Equal(diamonds, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(gold, GameDataManager.PlayerCurrencyGD);
            Assert.True(panel.purchaseGift.gameObject.activeSelf);
            // Completing each payment grants its product. gem03 gives 1200 diamonds; gift01 gives
            // 300 diamonds, 10000 gold and ReviveFree 5, and hides the gift. The main window then
            // shows diamonds + 1500.
            UnityIAPManeger.instance.Pay("gem03");
            UnityIAPManeger.instance.Pay("gift01");

            Assert.Equal(diamonds + 1200 + 300, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(gold + 10000, GameDataManager.PlayerCurrencyGD);
            Assert.Equal(5, GameDataManager.ReviveFree);
            Assert.False(panel.purchaseGift.gameObject.activeSelf);
            Assert.Equal((diamonds + 1500).ToString(), WndNewMain.Instance.mono.txtDiamond.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheDiamondCounterOpensTheStoreWhoseButtonsGrantNothing()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            int diamonds = GameDataManager.PlayerCurrencyCT;
            WndNewPurchaseMono purchase = BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.mono;
            Click(WndNewMain.Instance.mono.goDiamond);

            Assert.True(purchase.gameObject.activeSelf);
            Assert.Equal("商店", purchase.txtTitleName.text);
            Assert.Equal("60钻石", purchase.objItem_1.txtItemValue.text);
            Assert.Equal("+30", purchase.objItem_2.txtItemValue2.text);
            // The first gift is hidden while the starter gift ("新手礼包") is showing.
            Assert.False(purchase.objGift_1.gameObject.activeSelf);
            Assert.True(purchase.objGift_999.gameObject.activeSelf);
            Assert.Equal("新手礼包", purchase.objGift_999.txtGiftTitle_Language.text);
            // Pressing an item and the gift's buy button grants nothing by itself: the diamond
            // balance is unchanged.
            Click(purchase.objItem_1);
            Click(purchase.objGift_999.btnGiftBuy);

            Assert.Equal(diamonds, GameDataManager.PlayerCurrencyCT);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheSeasonPassUnlocksFor300Diamonds()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            GameDataManager.RetryInitData = 0;
            // A saved player level of 3 is written before the lobby starts.
            GameDataManager.PlayerLevelUpData = "{\"Level\":3,\"Exp\":0}";
            Lobby.Start();
            // After the 300-diamond unlock, 350 − 300 = 50 diamonds remain.
            GameDataManager.PlayerCurrencyCT = 350;
            OpenPage("SEASONPASS");
            Click(WndSeasonPass.Instance.mono.goPurchase);
            WndSeasonPassUnlockMono unlock = WndSeasonPassUnlock.Instance.mono;
            Assert.True(unlock.gameObject.activeSelf);
            Assert.Equal("300", unlock.txtUnlockCost.text);

            Click(unlock.btnUnlock);

            Assert.Equal(50, GameDataManager.PlayerCurrencyCT);
            Assert.True(MgrSeasonPass.Instance.UnLock);
            Assert.False(unlock.gameObject.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TooFewDiamondsLeaveTheSeasonPassLocked()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            GameDataManager.RetryInitData = 0;
            GameDataManager.PlayerLevelUpData = "{\"Level\":3,\"Exp\":0}";
            Lobby.Start();
            // 299 is one below the 300 the unlock costs, so the pass stays locked and its window
            // stays open.
            GameDataManager.PlayerCurrencyCT = 299;
            OpenPage("SEASONPASS");
            Click(WndSeasonPass.Instance.mono.goPurchase);

            Click(WndSeasonPassUnlock.Instance.mono.btnUnlock);

            AssertHint("钻石不足");
            Assert.Equal(299, GameDataManager.PlayerCurrencyCT);
            Assert.False(MgrSeasonPass.Instance.UnLock);
            Assert.True(WndSeasonPassUnlock.Instance.mono.gameObject.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheShopsFreeDiamondsComeAfterAnAdUntilTodaysCountRunsOut()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = StartInShop();
            int diamonds = GameDataManager.PlayerCurrencyCT;
            // The free diamond chest gives 40.
            Assert.Equal("40", shop.chestDiamond.txtGet.text);

            Click(shop.chestDiamond);

            Assert.Equal(diamonds + 40, GameDataManager.PlayerCurrencyCT);
            // After one claim the daily count reads 4.
            Assert.Equal(4, GameDataManager.DiamondChestCount);
            // Zeroing the count, moving DiamondChestTime back 120 and running 60 steps keeps this
            // case apart from the cool-down tested next, so the refusal comes from the zero count.
            GameDataManager.DiamondChestCount = 0;
            GameDataManager.DiamondChestTime -= 120;
            EngineHost.Run(60);
            Click(shop.chestDiamond);
            AssertHint("今日次数已用完");
            Assert.Equal(diamonds + 40, GameDataManager.PlayerCurrencyCT);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheShopsFreeDiamondAdRefusesATapWhileItCoolsDown()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = StartInShop();
            int diamonds = GameDataManager.PlayerCurrencyCT;
            Click(shop.chestDiamond);
            // The first claim shows the count-down mask. A second tap while it shows grants
            // nothing, leaving +40 and a count of 4.
            Assert.True(shop.chestDiamond.goCountDownMask.activeSelf);

            Click(shop.chestDiamond);

            Assert.Equal(diamonds + 40, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(4, GameDataManager.DiamondChestCount);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void SpeedUpAddsBuffTimeForAnAdOrThreeDiamonds()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // 3 diamonds pay for exactly one diamond speed-up.
            GameDataManager.PlayerCurrencyCT = 3;
            WndNewSpeedUpMono speed = BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.mono;
            Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnSpeed);
            Assert.Equal("00:00", speed.textTime.text);

            // The ad adds 2:30, and the diamond button adds another 2:30 for 3 diamonds, reaching
            // 05:00. A second diamond press, with 0 left, shows the hint and leaves BuffTime at
            // 300 seconds.
            Click(speed.videoButton);
            Assert.Equal("02:30", speed.textTime.text);
            Click(speed.castButton);
            Assert.Equal("05:00", speed.textTime.text);
            Click(speed.castButton);

            AssertHint("钻石不足");
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(300, WndNewSpeedUp.BuffTime);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ABattleSpendsATicketAndWithNoneLeftAnAdBuysOne()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            WndNewTicketMono ticket = BaseWndSingleton<WndNewTicket, WndNewTicketMono>.Instance.mono;
            GameObject battle = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle2;
            // With one ticket, the first battle spends it (1 → 0) without opening the ticket
            // window. The second battle, with none left, opens it.
            GameDataManager.PlayerRecordsCount = 1;
            Click(battle);
            Assert.Equal(0, GameDataManager.PlayerRecordsCount);
            Assert.False(ticket.gameObject.activeSelf);
            Click(battle);
            Assert.True(ticket.gameObject.activeSelf);
            Assert.Equal("门票", ticket.txtTitleName_Language.text);

            // Watching the ad grants one ticket and closes the window.
            Click(ticket.btnAds);

            Assert.Equal(1, GameDataManager.PlayerRecordsCount);
            Assert.False(ticket.gameObject.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ANewHeroUnlockedGivesItsDiamondsForAnAd()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            int diamonds = GameDataManager.PlayerCurrencyCT;
            // Hero 2 is made the highest unlocked before the unlock window is filled for it. The
            // main window's model root is hidden while that window shows.
            GameDataManager.PlayerMaxModelId = 2;
            WndNewUnLockMono unlock = BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>.Instance.mono;
            BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>.Instance.OnSetData(2);
            Assert.Equal("狐狸刺客", unlock.txtItemName.text);
            Assert.Equal("20", unlock.txtAdsReward.text);
            Assert.False(WndNewMain.Instance.mono.goModelRoot.activeSelf);

            // The ad pays the 20 diamonds, selects hero 2, closes the window and shows the model
            // root again.
            Click(unlock.objAds);

            Assert.Equal(diamonds + 20, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(2, GameDataManager.PlayerCurrModelId);
            Assert.False(unlock.gameObject.activeSelf);
            Assert.True(WndNewMain.Instance.mono.goModelRoot.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AnUpgradeForAnAdOrDiamondsRaisesTheHeroUpToThreeLevelsAndClosingKeepsIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            GameDataManager.PlayerMaxModelId = 3;
            GameDataManager.PlayerCurrencyCT = 3;
            WndNewUpgrade upgrade = BaseWndSingleton<WndNewUpgrade, WndNewUpgradeMono>.Instance;
            int chosen = 0;
            // OnData takes the current level and a callback that receives the resulting level.
            // From level 1 the window offers lv.3.
            upgrade.OnData(1, lv => chosen = lv);
            Assert.Equal("lv.3", upgrade.mono.txtHeroLvl_2.text);
            Assert.Equal("熊猫法师", upgrade.mono.txtHeroName_2.text);

            // Choosing the ad reports 3 and closes the window.
            Click(upgrade.mono.btnAds);
            Assert.Equal(3, chosen);
            Assert.False(upgrade.mono.gameObject.activeSelf);
            upgrade.OnData(1, lv => chosen = lv);
            // Closing instead reports the level that was passed in, 1.
            Click(upgrade.mono.objClose);
            Assert.Equal(1, chosen);
            upgrade.OnData(2, lv => chosen = lv);
            // From level 2 the diamond choice also reports 3 and spends all 3 diamonds.
            Click(upgrade.mono.btnDiamond);

            Assert.Equal(3, chosen);
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
