/*
 * Checks lobby energy: buying it with diamonds, ad rewards limited per day, timed regeneration,
 * refusing a fight when short, and the offline reward window. Each test returns early when
 * Fresh.Enter says so, and otherwise starts the lobby, sets GameDataManager values directly and
 * reads both the saved values and the window texts. OpenAddEnergy opens the add-energy window
 * through the lobby's energy icon and asserts that it is visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class EnergyTests
    {
        private static WndAddEnergyMono OpenAddEnergy()
        {
            Click(WndNewMain.Instance.mono.goEnergy);
            WndAddEnergyMono add = BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.mono;
            Assert.True(add.gameObject.activeSelf);
            return add;
        }

        [Fact]
        public void AHundredDiamondsBuyTwentyEnergy()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            GameDataManager.PlayerCurrencyCT = 150;
            // This call lowers energy by 16: the fight-refusal test sees 4 left after it from a
            // full 20.
            CommonFunction.ProcessingPlayerEnergy(16, false);
            WndAddEnergyMono add = OpenAddEnergy();
            Assert.Equal("X20", add.txtDiamondGet.text);
            Assert.Equal("100", add.txtDiamondCast.text);

            Click(add.btnDiamond);
            Assert.Equal("花费100钻石购买20能量？", WndNewConfirmation3.Instance.mono.txtMessage.text);
            // Buying needs both the diamond button and a confirmation.
            Click(WndNewConfirmation3.Instance.mono.btnYes);

            Assert.Equal(50, GameDataManager.PlayerCurrencyCT);
            // From 4, plus the 20 bought, gives 24, and 150 minus 100 diamonds leaves 50. Bought
            // energy may exceed the 20 maximum, as the text 24/20 shows.
            Assert.Equal(24, GameDataManager.Energy);
            Assert.Equal("24/20", WndNewMain.Instance.mono.txtEnergy.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TooFewDiamondsBuyNoEnergy()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // 99 is one below the 100-diamond price.
            GameDataManager.PlayerCurrencyCT = 99;
            WndAddEnergyMono add = OpenAddEnergy();

            Click(add.btnDiamond);
            Click(WndNewConfirmation3.Instance.mono.btnYes);

            Assert.True(WndNewHint.Instance.mono.gameObject.activeSelf);
            Assert.Equal("钻石不足", WndNewHint.Instance.mono.txtMessage.text);
            // The purchase is refused: diamonds stay at 99, energy stays at the maximum and a hint
            // is shown.
            Assert.Equal(99, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(GameDataManager.Energy_Max, GameDataManager.Energy);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void FourAdsADayGiveFiveEnergyEach()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // Takes all 20 energy, leaving 0.
            CommonFunction.ProcessingPlayerEnergy(20, false);
            WndAddEnergyMono add = OpenAddEnergy();
            Assert.Equal("4", add.txtVideoCount.text);

            Click(add.btnVideo);
            // One ad gives 5 energy and lowers the remaining count from 4 to 3.
            Assert.Equal(5, GameDataManager.Energy);
            Assert.Equal("3", add.txtVideoCount.text);
            Click(add.btnVideo);
            Click(add.btnVideo);
            Click(add.btnVideo);

            Assert.Equal(20, GameDataManager.Energy);
            // Four ads give 4 × 5 = 20. The count reaches 0 and its label hides, and reopening the
            // window still shows 0.
            Assert.Equal(0, GameDataManager.Energy_AdCount);
            Assert.False(add.goVideoCount.activeSelf);
            Click(add.goClose);
            OpenAddEnergy();
            Assert.Equal("0", add.txtVideoCount.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheAdButtonRefusesATapOnceTheDaysFourAdsAreSpent()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            CommonFunction.ProcessingPlayerEnergy(20, false);
            GameDataManager.Energy_AdCount = 0;
            // A zero ad count with the ad timer set to now means the tap finds no ads left.
            GameDataManager.EnergyAdCounter = CommonFunction.GetLongTime(DateTime.Now);
            WndAddEnergyMono add = OpenAddEnergy();

            Click(add.btnVideo);

            Assert.Equal(0, GameDataManager.Energy);
            Assert.Equal("0", add.txtVideoCount.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EnergyBelowTheMaximumComesBackOneEverySixMinutes()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            // The counter is set 800 seconds in the past. At one energy per 360 seconds, two
            // points are due (720 s), and 80 s count toward the next.
            long start = CommonFunction.GetLongTime(DateTime.Now) - 800;
            GameDataManager.Energy = 10;
            GameDataManager.EnergyCounter = start;

            EngineHost.Run(70);

            Assert.Equal(12, GameDataManager.Energy);
            // The counter advances by exactly the 720 s used, keeping the 80 s remainder. The
            // timer then shows 360 − 80 = 280 s, about 04:40, hence the 04: prefix.
            Assert.Equal(start + 720, GameDataManager.EnergyCounter);
            Assert.Equal("12/20", WndNewMain.Instance.mono.txtEnergy.text);
            Assert.StartsWith("04:", WndNewMain.Instance.mono.txtEnergyTime.text);
            // Moving the counter an hour further back owes more than enough points, but energy
            // stops at 20 and the timer text empties at the maximum.
            GameDataManager.EnergyCounter = start - 3600;
            EngineHost.Run(70);
            Assert.Equal(20, GameDataManager.Energy);
            Assert.Equal("20/20", WndNewMain.Instance.mono.txtEnergy.text);
            Assert.Equal("", WndNewMain.Instance.mono.txtEnergyTime.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TooLittleEnergyForAFightOpensAddEnergyInstead()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            GameDataManager.HandGuideLevel = 6;
            // 20 − 16 leaves 4 energy, too little for the fight.
            CommonFunction.ProcessingPlayerEnergy(16, false);

            Click(WndNewMain.Instance.mono.btnBattle);
            EngineHost.Run(10);

            Assert.True(BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.mono.gameObject.activeSelf);
            // The refused fight spends no energy and launches no room.
            Assert.Equal(4, GameDataManager.Energy);
            Assert.Equal(GameRoomState.None, LaunchManager.instance.gameRoomState);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheOfflineRewardWindowShowsItsTextsAndClaimingClosesIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            long gold = GameDataManager.PlayerCurrencyGD;
            WndNewOffline offline = BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance;
            offline.OnOpen();
            // OnData is called straight after OnOpen with 3600. The gold shown is 0.
            offline.OnData(3600);
            Assert.Equal("离线收益", offline.mono.txtTitleName.text);
            Assert.Equal("双倍领取", offline.mono.txtAds_Language.text);
            Assert.Equal("0", offline.mono.txtGoldNum.text);

            Click(offline.mono.objAds);

            Assert.False(offline.mono.gameObject.activeSelf);
            // Claiming closes the window, and the gold is unchanged.
            Assert.Equal(gold, GameDataManager.PlayerCurrencyGD);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
