/*
 * Lobby tests: daily counters are reset when the login is run again, the talent tab's arrow and
 * the main gold text follow gold spent and gained in other windows, the locked endless hint closes
 * after real time passes, and a chapter's drop list is shown. Each test runs in a fresh copy of
 * the game through Fresh.Enter and starts from Lobby.Start.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void DailyTasksOfAnEarlierDayResetWhenThePlayerComesBackToTheGame()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // Today is written as a yyyyMMdd integer, the same form as each task's TaskDate.
            int today = int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            // Task 101 carries a past date and task 102 today's; both have status 1.
            GameDataManager.PlayerDaliyTasks = "{\"101\":{\"TaskId\":\"101\",\"TaskDate\":20200101,\"TaskStatus\":1,\"TaskType\":1},"
                + "\"102\":{\"TaskId\":\"102\",\"TaskDate\":" + today + ",\"TaskStatus\":1,\"TaskType\":2}}";
            GameDataManager.PlayerDaliySynthesisNum = 4;
            GameDataManager.PlayerDaliyAdsNum = 2;
            GameDataManager.PlayerRecordsCount = 0;
            // The counters are set to known values, and the season time to a past moment, before
            // the login is run again.
            GameDataManager.PlayerSeasonTime = new DateTimeOffset(2020, 1, 1, 12, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds();

            MgrNewMain.instance.RetryLogin();

            JObject tasks = JObject.Parse(GameDataManager.PlayerDaliyTasks);
            Assert.Equal(new[] { "101", "102" }, tasks.Properties().Select(p => p.Name));
            Assert.Equal("101", (string)tasks["101"]["TaskId"]);
            // The stale task is kept under its id but gets today's date and status 0; today's task
            // keeps status 1.
            Assert.Equal(today, (int)tasks["101"]["TaskDate"]);
            Assert.Equal(0, (int)tasks["101"]["TaskStatus"]);
            Assert.Equal(1, (int)tasks["102"]["TaskStatus"]);
            // Synthesis count resets to 0, ad count stays 2, records count becomes 3 and season
            // battle is allowed.
            Assert.Equal(0, GameDataManager.PlayerDaliySynthesisNum);
            Assert.Equal(2, GameDataManager.PlayerDaliyAdsNum);
            Assert.Equal(3, GameDataManager.PlayerRecordsCount);
            Assert.Equal(1, GameDataManager.PlayerSeasonCanBattle);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheTalentTabsArrowAndTheMainGoldFollowTheGoldSpentAndGotInOtherWindows()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            WndTalentMono talent = BaseWndSingleton<WndTalent, WndTalentMono>.Instance.mono;
            // Single fails unless exactly one scroll tab has the TALENT key.
            ScrollButton tab = UnityEngine.Object.FindObjectsOfType<ScrollButton>().Single(b => b.Data.ParamKey == "TALENT");
            Assert.True(tab.imgRedDot.gameObject.activeSelf);
            Assert.Equal("↑", tab.txtRedDot.text);

            Lobby.Click(talent.btnUpgrade);

            // After the upgrade, gold is 500 and the main window text shows the same; the next
            // cost is 1000, and the red dot is off.
            Assert.Equal(500, GameDataManager.PlayerCurrencyGD);
            Assert.Equal("500", BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.txtGold.text);
            Assert.Equal("1000", talent.txtCost.text);
            Assert.False(tab.imgRedDot.gameObject.activeSelf);
            EngineHost.Run(600);

            // The gold item is bought through its confirmation, with 60 of currency CT set first;
            // gold reaches 1940, which covers the 1000 cost, and the arrow dot comes back.
            GameDataManager.PlayerCurrencyCT = 60;
            Lobby.Click(BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.mono.goldItem1.goBtn);
            Lobby.Click(WndNewConfirmation3.Instance.mono.btnYes);

            Assert.Equal(1940, GameDataManager.PlayerCurrencyGD);
            Assert.Equal("1940", BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.txtGold.text);
            Assert.True(tab.imgRedDot.gameObject.activeSelf);
            Assert.Equal("↑", tab.txtRedDot.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheLockedEndlessButtonsHintClosesItselfAfterASecondOfTheClock()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            WneNewHintMono hint = BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.mono;
            // The clock starts before the click, so the hint's whole time on screen is measured.
            Stopwatch clock = Stopwatch.StartNew();
            Lobby.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnEndless);
            EngineHost.Step();
            Assert.True(hint.gameObject.activeSelf);
            Assert.Equal("通关2-1后解锁", hint.txtMessage.text);

            // The hint's timer counts real time, so frames are stepped with short sleeps; it must
            // close between 1 and 5 seconds.
            while (hint.gameObject.activeSelf && clock.ElapsedMilliseconds < 5000)
            {
                EngineHost.Step();
                Thread.Sleep(10);
            }
            Assert.False(hint.gameObject.activeSelf);
            Assert.InRange(clock.ElapsedMilliseconds, 1000, 5000);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AChaptersDropInfoListsTheEquipmentThatItsLevelsShow()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            Lobby.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.goLevelSelect);
            WndSelectLevelMono select = BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.mono;
            WndItemCharpterMono chapter = select.GetComponentsInChildren<WndItemCharpterMono>()[0];

            // The drop button is clicked through its listener with a bare pointer event, and one
            // step lets the info panel show.
            chapter.btnDrop.GetComponent<ClickEventListener>().OnPointerClick(new PointerEventData());

            EngineHost.Step();
            Assert.True(select.goInfo.activeSelf);
            WndItemRewardMono[] items = select.gridViewDrop.GetComponentsInChildren<WndItemRewardMono>();
            // The reward names are compared in the order the grid lists them.
            Assert.Equal(new[] { "短刃", "铁剑", "布甲" }, items.Select(i => i.txtName.text));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
