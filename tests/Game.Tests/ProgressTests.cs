/*
 * Drives the season pass, talents and skill book of the running game through their windows,
 * checking texts, currencies and saved data. Each test calls Fresh.Enter first and returns at once
 * when it answers true; otherwise it starts the lobby, sets GameDataManager values, taps controls
 * with Click and advances frames with EngineHost.Run. OpenSeasonPassAtLevel3 and PassLevel are the
 * shared ways into the season pass window and its reward rows. Tests that depend on time point
 * ServerConfig at a local TimeServer before the lobby starts, and most tests end by asserting that
 * EngineHost.Exceptions is empty.
 */
using System;
using System.Linq;
using System.Threading;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class ProgressTests
    {
        //the player comes back to the lobby at level 3
        private static WndSeasonPassMono OpenSeasonPassAtLevel3()
        {
            // The level is written as saved JSON before the scene reloads, so the main window
            // reads level 3 while it builds and the season pass button is active by the time of
            // the assertion below.
            GameDataManager.PlayerLevelUpData = "{\"Level\":3,\"Exp\":0}";
            SceneManager.LoadScene(Scenes.Main);
            // Sixty frames let the reloaded main scene build its windows before the season pass
            // button is checked.
            EngineHost.Run(60);
            Assert.True(WndNewMain.Instance.mono.btnSeasonPass.activeSelf);
            Click(WndNewMain.Instance.mono.btnSeasonPass);
            EngineHost.Run(10);
            // The caller gets the window's mono, and later assertions read that same object.
            return WndSeasonPass.Instance.mono;
        }

        /// <summary>
        /// Looks up the reward row whose data ID matches id among the window's children. First
        /// throws if no row has that ID, which happens when the reward tab has not been switched on
        /// and run for a few frames, so callers set toggleReward first.
        /// </summary>
        private static WndItemSPRewardMono PassLevel(WndSeasonPassMono pass, int id)
        {
            return pass.GetComponentsInChildren<WndItemSPRewardMono>().First(r => r.Data.ID == id);
        }

        [Fact]
        public void ASeasonTaskDoneGivesPointsThatRaiseThePassLevel()
        {
            // When Fresh.Enter answers true, the body below is skipped for this call.
            if (Fresh.Enter(this))
            {
                return;
            }
            // This value and the key count are set before Lobby.Start so the lobby reads them
            // while starting. The two keys pay for both chest openings below, and each opening
            // counts once toward the 寻宝 task.
            GameDataManager.RetryInitData = 0;
            GameDataManager.ChestKey_1 = 2;
            Lobby.Start();
            WndSeasonPassMono pass = OpenSeasonPassAtLevel3();
            // The shown level is one above Data.Lv: "1" here means Lv 0, and after the claim Lv 2
            // shows "3".
            Assert.Equal("1", pass.txtLevel.text);
            Assert.Equal("0/10", pass.txtProgress.text);
            // The first tap opens a chest with a key. btnOpen in the reward window opens a second
            // one with the other key, which brings the task to 2/2.
            Click(WndAdShop.Instance.mono.chestNormal.gameObject);
            EngineHost.Run(300);
            Click(WndChestReward.Instance.mono.btnOpen.gameObject);
            EngineHost.Run(300);
            Click(WndChestReward.Instance.mono.btnReturn.gameObject);
            // The task is found by its shown name, so a change to that table text breaks this
            // lookup.
            WndItemSPTaskMono task = pass.scrollTask.content.GetComponentsInChildren<WndItemSPTaskMono>().First(t => t.txtName.text == "寻宝");
            Assert.Equal("2/2", task.txtProgress.text);
            Assert.Equal("已完成", task.txtState.text);
            Click(task.goGet);
            EngineHost.Run(120);
            Assert.Equal(2, MgrSeasonPass.Instance.Data.Lv);
            Assert.Equal("3", pass.txtLevel.text);
            Assert.Equal("0/20", pass.txtProgress.text);
            // Either the held row or any 寻宝 row now in the list may show the received mark, so the
            // assertion still holds if the list rebuilds its rows after the claim.
            Assert.True(task.goRecved.activeSelf || pass.scrollTask.content.GetComponentsInChildren<WndItemSPTaskMono>().Any(t => t.txtName.text == "寻宝" && t.goRecved.activeSelf));
            pass.toggleReward.isOn = true;
            EngineHost.Run(20);
            WndItemSPRewardMono level1 = PassLevel(pass, 1);
            Assert.True(level1.goRedPointFree.activeSelf);
            long gold = GameDataManager.PlayerCurrencyGD;
            // Level 1's free reward is claimable now that Lv has passed it, and it pays 100 gold.
            Click(level1.goFree);
            Assert.Equal(gold + 100, GameDataManager.PlayerCurrencyGD);
            Assert.True(level1.goRecvFree.activeSelf);
            // A second tap on a claimed reward must leave the gold at gold + 100.
            Click(level1.goFree);
            Assert.Equal(gold + 100, GameDataManager.PlayerCurrencyGD);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void RewardsAboveThePassLevelOrBehindItsLockAreOnlyShown()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // No level is set and no task is done before the window opens, so Lv stays 0 and every
            // reward above level 0 is locked.
            Lobby.Start();
            WndSeasonPassMono pass = OpenSeasonPassAtLevel3();
            pass.toggleReward.isOn = true;
            EngineHost.Run(20);
            WndRewardInfoMono info = WndRewardInfo.Instance.mono;
            // Level 1 is above Lv 0, so the tap only shows the info window with its tip, and the
            // starting 1000 gold stays.
            Click(PassLevel(pass, 1).goFree);
            Assert.True(info.gameObject.activeInHierarchy);
            Assert.Equal("达到该等级后可领取", info.txtTip.text);
            Assert.Equal(1000, GameDataManager.PlayerCurrencyGD);
            Click(info.btnClose);
            WndItemSPRewardMono level0 = PassLevel(pass, 0);
            Assert.True(level0.goLockPurchase.activeSelf);
            // The paid track is locked before the unlock, so this tap only shows the other tip and
            // pays no diamonds.
            Click(level0.goPurchase);
            Assert.Equal("解锁高级通行证获得更多奖励", info.txtTip.text);
            Assert.Equal(0, GameDataManager.PlayerCurrencyCT);
            Click(info.btnClose);
            // 310 diamonds cover the unlock, which leaves 10. Claiming level 0's paid reward then
            // brings the count to 20.
            GameDataManager.PlayerCurrencyCT = 310;
            Click(pass.goPurchase);
            Click(WndSeasonPassUnlock.Instance.mono.btnUnlock);
            Assert.True(MgrSeasonPass.Instance.UnLock);
            Assert.False(pass.goPurchaseTip.activeSelf);
            Assert.False(level0.goLockPurchase.activeSelf);
            Assert.Equal(10, GameDataManager.PlayerCurrencyCT);
            Click(level0.goPurchase);
            Assert.Equal(20, GameDataManager.PlayerCurrencyCT);
            Assert.True(level0.goRecvPurchase.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void BelowItsLevelTheSeasonPassNeitherOpensNorCountsTasks()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // A fresh player below the season pass level: the pass is closed and its button
            // hidden.
            Lobby.Start();
            Assert.False(MgrSeasonPass.Instance.isOpen);
            Assert.False(WndNewMain.Instance.mono.btnSeasonPass.activeSelf);
            // A broadcast while the pass is closed must leave every task's Num at 0.
            MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.OpenChest_Total);
            Assert.All(MgrSeasonPass.Instance.Data.Tasks, t => Assert.Equal(0, t.Num));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheSeasonPassPageStaysLockedUntilTheSeasonPassOpens()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // Before the pass opens, a tap on its page shows the hint and leaves the page
            // unselected.
            Click(SeasonPassPage());
            Assert.Equal("未解锁", WndNewHint.Instance.mono.txtMessage.text);
            Assert.False(SeasonPassPage().selected);

            // The window returned here is not needed; the call only raises the player to level 3
            // and opens the pass.
            OpenSeasonPassAtLevel3();
            Click(SeasonPassPage());

            Assert.True(SeasonPassPage().selected);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// Finds the scroll page whose data key is "SEASONPASS" among the siblings of the panel's
        /// item button. Rows without Data are skipped so the key lookup cannot dereference null.
        /// </summary>
        private static ScrollButton SeasonPassPage()
        {
            return MgrNewMain.instance.scrollPanel.btnItem.transform.parent.GetComponentsInChildren<ScrollButton>().First(b => b.Data != null && b.Data.ParamKey == "SEASONPASS");
        }

        [Fact]
        public void TheSeasonPassIsKeptWhenTheGameQuitsAndStartsAgain()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            WndSeasonPassMono pass = OpenSeasonPassAtLevel3();
            // The counts (2 chests, 50 kills) are passed straight to the broadcasts, enough to
            // complete the 寻宝 and 猎手 tasks so both can be claimed below.
            MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.OpenChest_Total, null, 2);
            MgrSeasonPass.Broadcast(MgrSeasonPass.TaskType.SkillToKill, null, 50);
            foreach (string name in new[] { "寻宝", "猎手" })
            {
                Click(pass.scrollTask.content.GetComponentsInChildren<WndItemSPTaskMono>().First(t => t.txtName.text == name).goGet, 10);
            }
            pass.toggleReward.isOn = true;
            EngineHost.Run(20);
            // After the two tasks, Lv is 2 and 10 points are left over, shown as "10/20" in the
            // continuation.
            Click(PassLevel(pass, 1).goFree);
            Assert.Equal(2, MgrSeasonPass.Instance.Data.Lv);
            Assert.Equal(10, MgrSeasonPass.Instance.Data.Point);
            // The engine quits after the state is checked. Fresh.Restart takes the continuation's
            // name through nameof, so renaming that method keeps the two in step.
            EngineHost.Quit();
            Fresh.Restart(this, nameof(AfterTheRestartTheSeasonPassIsAsItWas));
        }

        /// <summary>
        /// Runs after the restart that Fresh.Restart asks for and checks that the level, points and
        /// the level 1 free claim were read back from saved data, while level 2 was never claimed.
        /// </summary>
        private void AfterTheRestartTheSeasonPassIsAsItWas()
        {
            Lobby.Start();
            Click(WndNewMain.Instance.mono.btnSeasonPass);
            EngineHost.Run(10);
            WndSeasonPassMono pass = WndSeasonPass.Instance.mono;
            Assert.Equal("3", pass.txtLevel.text);
            Assert.Equal("10/20", pass.txtProgress.text);
            pass.toggleReward.isOn = true;
            EngineHost.Run(20);
            Assert.True(PassLevel(pass, 1).goRecvFree.activeSelf);
            Assert.False(PassLevel(pass, 2).goRecvFree.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// Reads the countdown as seconds. Substring(5) skips the five characters of the prefix
        /// checked above and the rest splits on ':' into hours, minutes and seconds:
        /// "剩余时间:01:02:03" gives 1*3600 + 2*60 + 3 = 3723. A part that is not a number makes
        /// int.Parse throw.
        /// </summary>
        private static int SecondsLeft(WndSeasonPassMono pass)
        {
            Assert.StartsWith("剩余时间:", pass.txtCountdown.text);
            int[] parts = pass.txtCountdown.text.Substring(5).Split(':').Select(int.Parse).ToArray();
            return parts[0] * 3600 + parts[1] * 60 + parts[2];
        }

        [Fact]
        public void TheSeasonWindowCountsDownTheTimeLeftByTheTimeServersClock()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            using (TimeServer clock = new TimeServer())
            {
                // Host and port are set before Lobby.Start so the season's time request goes to
                // this local server.
                ServerConfig.TimeServerHost = clock.Host;
                ServerConfig.TimeServerPort = clock.Port;
                Lobby.Start();
                // EndDate is filled in from the time server's answer rather than in a frame, so
                // the wait polls with up to 5000 ms of real time instead of running frames.
                Assert.True(SpinWait.SpinUntil(() => MgrSeasonPass.Instance.Data.EndDate > 0, 5000));
                // the lobby's reload logs in again: the season asks the time again
                WndSeasonPassMono pass = OpenSeasonPassAtLevel3();
                Assert.True(SpinWait.SpinUntil(() => MgrSeasonPass.Instance.Data.EndDate > 0, 5000));
                EngineHost.Run(60);
                // The time left must be over zero and at most fourteen days.
                int left = SecondsLeft(pass);
                Assert.InRange(left, 1, 14 * 86400);
                EngineHost.Run(600);
                // The assertion expects 600 frames to take about ten seconds off the countdown,
                // with one second of slack either way.
                Assert.InRange(left - SecondsLeft(pass), 9, 11);
                Assert.Empty(EngineHost.Exceptions);
            }
        }

        [Fact]
        public void ASavedSeasonPastItsEndStartsAnewAtTheNextStart()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            using (TimeServer clock = new TimeServer())
            {
                ServerConfig.TimeServerHost = clock.Host;
                ServerConfig.TimeServerPort = clock.Port;
                // Both the retry value and the saved season are written before Lobby.Start so the
                // lobby loads them while starting.
                GameDataManager.RetryInitData = 0;
                // saved in a season that ended on 2020-01-01
                GameDataManager.SeasonPass = "{\"Lv\":2,\"Point\":10,\"EndDate\":1577808000,\"FreeRcv\":[0,1],\"SpecialTask\":{\"Id\":201},\"Tasks\":[{\"Id\":103,\"Num\":2,\"Status\":2}]}";
                Lobby.Start();
                // EndDate must move past the real current time, which shows the lobby found the
                // saved season over and began a new one.
                Assert.True(SpinWait.SpinUntil(() => MgrSeasonPass.Instance.Data.EndDate > DateTimeOffset.UtcNow.ToUnixTimeSeconds(), 5000));
                EngineHost.Run(2);
                MgrSeasonPass.SeasonPass season = MgrSeasonPass.Instance.Data;
                // The new season drops the saved level, points, claimed free rewards and task
                // states.
                Assert.Equal(0, season.Lv);
                Assert.Equal(0, season.Point);
                Assert.Empty(season.FreeRcv);
                Assert.All(season.Tasks, t => Assert.Equal(0, t.Status));
                Assert.Empty(EngineHost.Exceptions);
            }
        }

        [Fact]
        public void ASeasonBegunInTheHoursAfterItsStartEndsAfterTheServersTime()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // an hour into a season, at 01:00 of its first day in UTC+8
            DateTime at = new DateTime(2024, 12, 24, 17, 0, 0, DateTimeKind.Utc);
            // The TimeServer built with at answers with that instant instead of the present.
            using (TimeServer clock = new TimeServer(at))
            {
                ServerConfig.TimeServerHost = clock.Host;
                ServerConfig.TimeServerPort = clock.Port;
                Lobby.Start();
                Assert.True(SpinWait.SpinUntil(() => MgrSeasonPass.Instance.Data.EndDate > 0, 5000));
                // EndDate is measured from the server's time, not the machine's: the season must
                // end between one second and fourteen days after at.
                Assert.InRange(MgrSeasonPass.Instance.Data.EndDate - new DateTimeOffset(at).ToUnixTimeSeconds(), 1, 14 * 86400);
                Assert.Empty(EngineHost.Exceptions);
            }
        }

        [Fact]
        public void LearningATalentCostsGoldAndShowsTheResult()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // A fresh player starts with 1000 gold and talent level 0, so the first upgrade costs
            // the 500 shown and leaves 500.
            Lobby.Start();
            WndTalentMono talent = WndTalent.Instance.mono;
            Assert.Equal("天赋等级:0", talent.txtStatus.text);
            Assert.Equal("500", talent.txtCost.text);
            Click(talent.btnUpgrade);
            Assert.Equal(500, GameDataManager.PlayerCurrencyGD);
            // The result window only shows after the 600 frames the roll runs for.
            EngineHost.Run(600);
            WndTalentResultMono result = WndTalentResult.Instance.mono;
            Assert.True(result.gameObject.activeInHierarchy);
            Assert.Equal("生命上限", result.itemTalent.txtName.text);
            Assert.Equal("Lv.1", result.itemTalent.txtLv.text);
            Assert.False(result.btnRetry.activeSelf);
            Click(result.btnClose);
            Assert.Equal("天赋等级:1", talent.txtStatus.text);
            // The next cost rises from 500 to 1000.
            Assert.Equal("1000", talent.txtCost.text);
            WndItemTalent first = WndTalent.Instance.wndItems[0];
            Assert.Equal("生命上限+5%", first.txtDesc.text);
            // The icon's listener gets a null event, and the detail panel shows the same text as
            // the item.
            first.imgIcon.GetComponent<ClickEventListener>().OnPointerClick(null);
            Assert.True(talent.goDetail.activeSelf);
            Assert.Equal("生命上限+5%", talent.txtDetail.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ATalentWithoutEnoughGoldOffersTheDiamondExchange()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // With no gold the upgrade offers the exchange, and the level stays 0 until it is
            // paid. The 30 diamonds less the 21 shown leave 9.
            GameDataManager.PlayerCurrencyGD = 0;
            GameDataManager.PlayerCurrencyCT = 30;
            Click(WndTalent.Instance.mono.btnUpgrade);
            WndCurrencyExchangeMono exchange = WndCurrencyExchange.Instance.mono;
            Assert.True(exchange.gameObject.activeInHierarchy);
            Assert.Equal("21", exchange.txtCost.text);
            Assert.Equal(0, BasePrefData<TalentData>.Instance.Level);
            Click(exchange.btnExchange);
            Assert.Equal(9, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(4, GameDataManager.PlayerCurrencyGD);
            // After the exchange the upgrade itself runs, so the level reaches 1 once its 600
            // frames pass.
            EngineHost.Run(600);
            Assert.Equal(1, BasePrefData<TalentData>.Instance.Level);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TalentsRerollAndStopAtTheCapOfThePlayersLevel()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // 5000 gold is what the four paid upgrades add up to if each costs 500 more than the
            // last, as in the test above: 500 + 1000 + 1500 + 2000 = 5000, which leaves the 0
            // asserted after the loop.
            GameDataManager.PlayerCurrencyGD = 5000;
            WndTalentMono talent = WndTalent.Instance.mono;
            for (int i = 0; i < 4; i++)
            {
                // The ad upgrade stays hidden while gold remains.
                Assert.False(talent.btnAdUpgrade.activeSelf);
                Click(talent.btnUpgrade);
                EngineHost.Run(600);
                // On the second pass the result is rerolled, and the level stays 2, so a reroll
                // adds no level.
                if (i == 1)
                {
                    Click(WndTalentResult.Instance.mono.btnRetry);
                    EngineHost.Run(600);
                    Assert.Equal(2, BasePrefData<TalentData>.Instance.Level);
                }
                Click(WndTalentResult.Instance.mono.btnClose);
            }
            Assert.Equal(0, GameDataManager.PlayerCurrencyGD);
            // With no gold left, the ad upgrade replaces the paid one and brings the level to the
            // cap of 5.
            Assert.True(talent.btnAdUpgrade.activeSelf);
            Click(talent.btnAdUpgrade);
            EngineHost.Run(600);
            Click(WndTalentResult.Instance.mono.btnClose);
            Assert.Equal(5, BasePrefData<TalentData>.Instance.Level);
            Assert.False(talent.btnUpgrade.activeSelf);
            Assert.False(talent.btnAdUpgrade.activeSelf);
            Assert.Equal("5级后可继续升级", talent.txtLockStatus.text);
            // Each item's level text has the form "Lv.N"; Substring(3) drops the three-character
            // prefix and an empty text counts 0, so the item levels must add up to the talent
            // level of 5.
            Assert.Equal(5, WndTalent.Instance.wndItems.Sum(w => w.txtLv.text == "" ? 0 : int.Parse(w.txtLv.text.Substring(3))));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheSkillBookShowsEachPassiveOnceItsChapterIsReached()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            Click(WndNewMain.Instance.mono.BtnAbility);
            WndAbilityMono ability = WndAbility.Instance.mono;
            Assert.True(ability.gameObject.activeInHierarchy);
            Assert.Equal("技能图鉴", ability.Title1.Title.text);
            Assert.Equal("收集度0%  (0/1)", ability.Title1.Percent.text);
            Assert.Equal("合成技能", ability.Title2.Title.text);
            // The first group is the one unlocked by chapter 1, and it holds a single passive
            // skill; Single throws if there are more.
            WndAbilityItem chapter2 = ability.GridTrans.GetComponentsInChildren<WndAbilityItem>()[0];
            Assert.Equal("第1章解锁", chapter2.UnlockTxt.text);
            WndAbilitySubItem poison = chapter2.GridTrans.GetComponentsInChildren<WndAbilitySubItem>().Single();
            // Before its chapter is reached the passive shows a masked name and an empty detail.
            Assert.Equal("? ? ?", poison.SkillName.text);
            Click(poison.gameObject);
            WndPassiveDetail detail = ability.PassiveDetailPanel;
            Assert.True(detail.gameObject.activeInHierarchy);
            Assert.Equal("? ? ?", detail.CombineSkillName.text);
            Assert.True(detail.Empty.activeSelf);
            Click(ability.CloseBtn);
            // Setting CurrentLevel and reopening the window rebuilds the items, so the poison item
            // is found again instead of reusing the old one.
            GameDataManager.CurrentLevel = 3;
            Click(WndNewMain.Instance.mono.BtnAbility);
            poison = ability.GridTrans.GetComponentsInChildren<WndAbilityItem>()[0].GridTrans.GetComponentsInChildren<WndAbilitySubItem>().Single();
            Assert.Equal("剧毒", poison.SkillName.text);
            Click(poison.gameObject);
            Assert.Equal("剧毒", detail.CombineSkillName.text);
            Assert.NotEqual("", detail.CombineSkillDesc.text);
            Assert.False(detail.Empty.activeSelf);
            // The second group's skill is a combination: its detail panel lists two parts, both
            // still masked.
            WndAbilitySubItem chain = ability.GridTrans.GetComponentsInChildren<WndAbilityItem>()[1].GridTrans.GetComponentsInChildren<WndAbilitySubItem>().Single();
            Assert.Equal("连锁闪电", chain.SkillName.text);
            Click(chain.gameObject);
            WndAbilityDetail combine = ability.AbilityDetailPanel;
            Assert.True(combine.gameObject.activeInHierarchy);
            Assert.Equal("连锁闪电", combine.CombineSkillName.text);
            Assert.Equal(new[] { "? ? ?", "? ? ?" }, combine.GridTrans.GetComponentsInChildren<WndAbilityDetailItem>().Select(i => i.SkillName.text));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
