/*
 * Drives the shop chests, clear rewards, timer tasks, quests and sign-in through their windows and
 * checks the currencies, keys and equipment that result. Each test calls Fresh.Enter first and
 * returns when it answers true; otherwise ShopWithChests or Lobby.Start brings up the lobby, then
 * taps and frame runs walk each flow. EquipCount reads the saved equipment JSON so grants can be
 * counted without a window. A fresh player starts with 1000 gold, no diamonds and 2 pieces of
 * equipment, which the amounts asserted below build on.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class RewardTests
    {
        private static int EquipCount()
        {
            // Counts the keys of the saved equipment JSON, one per piece: 2 at the start, 3 after
            // one piece is granted.
            return JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).GetKeys().Length;
        }

        //a player past the tutorial, whose shop shows the chests
        private static WndAdShopMono ShopWithChests(int keys = 0)
        {
            // These values are written before Lobby.Start, so the shop builds with the chests
            // unlocked and the given number of keys.
            GameDataManager.RetryInitData = 0;
            GameDataManager.ChestKey_1 = keys;
            GameDataManager.IsUnLockChest = true;
            GameDataManager.IsUnLockEquip = true;
            Lobby.Start();
            WndAdShopMono shop = WndAdShop.Instance.mono;
            Assert.True(shop.goRootChest.activeInHierarchy);
            return shop;
        }

        [Fact]
        public void OpeningAChestWithDiamondsShowsTheRewardAndKeepsIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = ShopWithChests();
            // Diamonds are set after the shop is built, so the cost text is checked against the
            // price alone.
            GameDataManager.PlayerCurrencyCT = 100;
            Assert.Equal("普通宝箱", shop.chestNormal.txtTitle.text);
            Assert.Equal("60", shop.chestNormal.txtCost.text);
            Click(shop.chestNormal.gameObject);
            EngineHost.Run(300);
            WndChestRewardMono chest = WndChestReward.Instance.mono;
            Assert.True(chest.gameObject.activeInHierarchy);
            Assert.Equal(40, GameDataManager.PlayerCurrencyCT);
            // The chest pays either 100 gold (1000 to 1100) or one piece of equipment (2 to 3), so
            // either result passes.
            Assert.True(GameDataManager.PlayerCurrencyGD == 1100 || EquipCount() == 3);
            Assert.NotEqual("", chest.wndItem.txtName.text);
            Assert.True(chest.goButton.activeSelf);
            // The first opening costs 60 and takes 100 down to 40, while the offer to open again
            // shows 50.
            Assert.Equal("50", chest.txtCost.text);
            Click(chest.btnReturn.gameObject);
            Assert.False(chest.gameObject.activeInHierarchy);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AChestWithoutEnoughDiamondsOnlyShowsTheHint()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = ShopWithChests();
            // One below the price of 60: the tap must only show the hint, spending nothing and
            // granting no equipment.
            GameDataManager.PlayerCurrencyCT = 59;
            Click(shop.chestNormal.gameObject);
            EngineHost.Run(2);
            Assert.False(WndChestReward.Instance.mono.gameObject.activeInHierarchy);
            Assert.True(WndNewHint.Instance.mono.gameObject.activeInHierarchy);
            Assert.Equal("钻石不足", WndNewHint.Instance.mono.txtMessage.text);
            Assert.Equal(59, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(2, EquipCount());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void KeysOpenTheChestInsteadOfDiamondsWhileTheyLast()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = ShopWithChests(2);
            GameDataManager.PlayerCurrencyCT = 100;
            // While keys last the cost shows one key. Both openings use keys, so the 100 diamonds
            // stay and the price returns to 60 when none are left.
            Assert.Equal("1", shop.chestNormal.txtCost.text);
            Click(shop.chestNormal.gameObject);
            EngineHost.Run(300);
            WndChestRewardMono chest = WndChestReward.Instance.mono;
            Assert.Equal(1, GameDataManager.ChestKey_1);
            Assert.True(chest.btnOpen.gameObject.activeSelf);
            Assert.True(chest.goKey.activeSelf);
            Assert.False(chest.goCost.activeSelf);
            Click(chest.btnOpen.gameObject);
            EngineHost.Run(300);
            Assert.Equal(0, GameDataManager.ChestKey_1);
            Assert.False(chest.btnOpen.gameObject.activeSelf);
            Assert.Equal(100, GameDataManager.PlayerCurrencyCT);
            Assert.Equal("60", shop.chestNormal.txtCost.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheFirstEpicChestsGiveTheirGuaranteedQuality()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = ShopWithChests();
            GameDataManager.PlayerCurrencyCT = 300;
            // The first epic opening goes through the ad button and is free, so the 300 diamonds
            // stay.
            Assert.True(shop.chestEpic.goBtnAdOpen.activeSelf);
            Click(shop.chestEpic.gameObject);
            EngineHost.Run(300);
            WndChestRewardMono chest = WndChestReward.Instance.mono;
            Assert.Equal("稀有铁剑", chest.wndItem.txtName.text);
            Assert.False(chest.btnOpen.gameObject.activeSelf);
            Assert.Equal(300, GameDataManager.PlayerCurrencyCT);
            Click(chest.btnReturn.gameObject);
            Assert.True(shop.chestEpic.goBtnOpen.activeSelf);
            Click(shop.chestEpic.gameObject);
            EngineHost.Run(300);
            // The second opening costs all 300 diamonds. Both openings give a named sword, taking
            // the equipment count from 2 to 4.
            Assert.Equal("史诗铁剑", chest.wndItem.txtName.text);
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(4, EquipCount());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheFreeChestRefusesATapWhileItCoolsDown()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WndAdShopMono shop = ShopWithChests();
            WndChestRewardMono chest = WndChestReward.Instance.mono;
            // The free chest opens on the first tap; after closing, its countdown mask shows the
            // cooldown.
            Click(shop.chestFree.gameObject, 300);
            Click(chest.btnReturn.gameObject);
            Assert.True(shop.chestFree.goCountDownMask.activeSelf);

            Click(shop.chestFree.gameObject, 300);

            Assert.False(chest.gameObject.activeInHierarchy);
            // After the refused second tap only the first opening's equipment was added, so the
            // count is 3.
            Assert.Equal(4, GameDataManager.FreeGoldChestCount);
            Assert.Equal(3, EquipCount());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AClearRewardIsClaimedOnceItsLevelIsCleared()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            WndPassRewardMono pass = WndPassReward.Instance.mono;
            Click(WndNewMain.Instance.mono.goPassReward);
            Assert.True(pass.gameObject.activeInHierarchy);
            Assert.Equal("通关1-2", pass.txtDesc.text);
            Assert.Equal("通关1-2后可领取", pass.txtRecvTip.text);
            Assert.False(pass.goRecv.activeSelf);
            Click(pass.btnClose);
            // Setting CurrentLevel to 3 makes the reward for clearing 1-2 claimable when the
            // window opens again.
            GameDataManager.CurrentLevel = 3;
            Click(WndNewMain.Instance.mono.goPassReward);
            Assert.True(pass.goRecv.activeSelf);
            Click(pass.btnRecv.gameObject);
            EngineHost.Run(120);
            // The claim adds 100 gold and 10 diamonds, records 2 as the last reward, and moves the
            // window to the next goal.
            Assert.Equal(1100, GameDataManager.PlayerCurrencyGD);
            Assert.Equal(10, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(2, GameDataManager.LastReward);
            Assert.Equal("通关2-2", pass.txtDesc.text);
            Assert.False(pass.goRecv.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ATimerTaskPaysItsRewardWhenItsTimeIsUpAndThenCoolsDown()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // The first timer task lasts 60 seconds: 120 frames after taking it, the countdown
            // shows 59 seconds.
            WndItemTimerTaskMono task = WndTimerTask.Instance.mono.tranGrid.GetComponentsInChildren<WndItemTimerTaskMono>()[0];
            Assert.Equal("巡逻", task.txtName.text);
            Assert.Equal("巡逻60秒", task.txtDesc.text);
            Click(task.btnRecvTask);
            EngineHost.Run(120);
            Assert.Equal("进行中", task.txtState.text);
            Assert.Equal("59秒", task.txtCountdown.text);
            Assert.False(task.btnRecvReward.activeSelf);
            // 3600 frames run past the task's end, after which its reward button shows.
            EngineHost.Run(60 * 60);
            Assert.True(task.btnRecvReward.activeSelf);
            Click(task.btnRecvReward);
            WndRewardInfoMono info = WndRewardInfo.Instance.mono;
            Assert.True(info.gameObject.activeInHierarchy);
            Assert.Equal("x100", info.wndItemReward.txtNum.text);
            Click(info.btnRecv);
            // Collecting the 100 gold puts the task, ID 301 in saved data, into cooldown, so it
            // cannot be taken again.
            Assert.Equal(1100, GameDataManager.PlayerCurrencyGD);
            Assert.Equal("冷却中", task.txtState.text);
            Assert.False(task.btnRecvTask.activeSelf);
            Assert.True(GameDataManager.PlayerTimeTasks.Get(301).Cooling);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void DailyQuestsAndAchievementsListTheirTasks()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            //nothing in the game opens the quest window: the test opens it through its singleton
            WndNewQuest.Instance.OnOpen();
            WndNewQuestMono quest = WndNewQuest.Instance.mono;
            WndNewQuestItemMono[] daily = quest.objGrid_1.GetComponentsInChildren<WndNewQuestItemMono>();
            // Quests are compared by name and in list order, so a reorder in the tables breaks
            // these assertions.
            Assert.Equal(new[] { "猎手", "观众", "寻宝" }, System.Array.ConvertAll(daily, d => d.txtQuestName.text));
            Assert.Equal("击杀50个敌人", daily[0].txtQuestDesc.text);
            Assert.Equal("0/50", daily[0].txtQuestCountFill.text);
            Assert.True(daily[0].btnGray.activeSelf);
            Click(quest.objToggle_2);
            // The achievement tab's list is read after one engine step.
            EngineHost.Step();
            Assert.False(quest.objScroll_1.activeSelf);
            WndNewQuestItemMono[] achieve = quest.LoopScrollView.GetComponentsInChildren<WndNewQuestItemMono>();
            Assert.Equal(new[] { "锻造", "合成" }, System.Array.ConvertAll(achieve, d => d.txtQuestName.text));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void SignInPaysTheDaysDiamondsOncePerDay()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            //nothing in the game opens the sign-in window: the test opens it through its singleton
            WndNewEightDay.Instance.OnOpen();
            WndNewEightDayMono day = WndNewEightDay.Instance.mono;
            Assert.True(day.dayItem_1.objToggleSign.activeSelf);
            Assert.Equal("20", day.dayItem_1.txtItemCount.text);
            // Day 1 pays 20 diamonds, and the window then shows its claim button disabled.
            Click(day.objGet);
            Assert.Equal(20, GameDataManager.PlayerCurrencyCT);
            Assert.False(day.objGet.activeSelf);
            Assert.True(day.objGetDisable.activeSelf);
            Assert.True(day.dayItem_1.objItemHadGet.activeSelf);
            Click(day.objClose);
            // Reopening on the same day must not offer the claim again.
            WndNewEightDay.Instance.OnOpen();
            Assert.False(day.objGet.activeSelf);
            Click(day.objClose);
            // Moving the saved login date back by one makes the next opening count as a new day.
            GameDataManager.SystemLoginDate -= 1;
            WndNewEightDay.Instance.OnOpen();
            Assert.True(day.dayItem_2.objToggleSign.activeSelf);
            Click(day.objDoubleGet);
            // Day 2's double claim brings the total from 20 to 80, and the login count reaches 2.
            Assert.Equal(80, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(2, GameDataManager.PlayerLoginNum);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
