/*
 * Drives the lobby's level-select and battle buttons to check what starting a fight costs in
 * energy and how the fight is handed off into the fight scene. Each test skips its steps when
 * Fresh.Enter returns true. Otherwise it seeds static GameDataManager values, starts the lobby
 * with Lobby.Start, and presses buttons through Lobby.Click. Seeding always comes before
 * Lobby.Start. The assertions read the saved data, the launch manager's room state and the active
 * scene. Every test ends by requiring that the engine host recorded no exception.
 */
using GCenter.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class SelectLevelTests
    {
        //a player who has played the tutorial fight, with the given energy
        private static void StartAfterTutorial(int energy)
        {
            GameDataManager.RetryInitData = 0;
            GameDataManager.HandGuideLevel = 6;
            GameDataManager.Energy = energy;
            GameDataManager.EnergyCounter = CommonFunction.GetLongTime(System.DateTime.Now);
            Lobby.Start();
        }

        [Fact]
        public void EnteringTheFirstChapterSpendsFiveEnergyPutsThePlayerInTheRoomAndLoadsTheFight()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAfterTutorial(20);
            WndNewMainMono main = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
            Click(main.goLevelSelect, 2);
            WndSelectLevelMono select = BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>.Instance.mono;
            Assert.True(select.gameObject.activeInHierarchy);
            WndItemCharpterMono[] chapters = select.GetComponentsInChildren<WndItemCharpterMono>();
            // Four chapter items are listed. The second hides its enter button and shows the lock
            // text ("unlocks after clearing 1-2") instead.
            Assert.Equal(4, chapters.Length);
            Assert.Equal("第1章", chapters[0].txtChapter.text);
            Assert.False(chapters[1].btnEnter.gameObject.activeSelf);
            Assert.Equal("通关1-2后解锁", chapters[1].txtLock.text);

            // Entering the first chapter costs 5 energy, so 20 − 5 = 15. The main window's energy
            // text shows the new value before its slash.
            chapters[0].btnEnter.GetComponent<ClickEventListener>().OnPointerClick(new PointerEventData());
            Assert.False(select.gameObject.activeInHierarchy);
            Assert.Equal(1, WndSelectLevel.Instance.CurrentLevel);
            Assert.Equal(15, GameDataManager.Energy);
            Assert.StartsWith("15/", main.txtEnergy.text);
            Assert.Equal(GameRoomState.WaitingPlayer, LaunchManager.instance.gameRoomState);
            Assert.Equal(RoomType.BlateSolo, GameDataManager.RoomType);
            Assert.True(LoadingCanvas.Instance.goLoading.activeSelf);
            Assert.Contains("ID_" + GameDataManager.PlayerID, GCenterNetwork.CurrentRoom.CustomProperties.Keys);
            // Pressing battle again while the room is waiting must not charge again, so energy
            // stays at 15.
            Click(main.btnBattle, 2);
            Assert.Equal(15, GameDataManager.Energy);
            Assert.Empty(EngineHost.Exceptions);

            // The room gets up to 120 engine-host steps to reach EnterGame, after which the Fight
            // scene is active.
            Assert.True(EngineHost.RunUntil(() => LaunchManager.instance.gameRoomState == GameRoomState.EnterGame, 120));
            Assert.Equal("Fight", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void WithLessThanFiveEnergyNoFightStartsAndTheEnergyWindowOpens()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // 4 energy is one short of the 5 a chapter costs.
            StartAfterTutorial(4);
            Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle, 2);
            Assert.True(BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>.Instance.mono.gameObject.activeInHierarchy);
            Assert.Equal(4, GameDataManager.Energy);
            // Running 120 steps shows that no room starts later either: the state stays None and
            // the Main scene remains.
            EngineHost.Run(120);
            Assert.Equal(GameRoomState.None, LaunchManager.instance.gameRoomState);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheTutorialFightOfANewPlayerCostsNoEnergy()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // Without the after-tutorial seeding the save stays a new player's. The test expects
            // that player's energy to be 20 and untouched after the battle press.
            Lobby.Start();
            Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle, 2);
            Assert.Equal(GameRoomState.WaitingPlayer, LaunchManager.instance.gameRoomState);
            Assert.Equal(20, GameDataManager.Energy);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
