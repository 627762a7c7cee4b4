/*
 * Checks the leaderboard window against a local LeaderboardServer that the test points
 * ServerConfig.LeaderboardUrl at before the lobby starts. One test posts the player's record the
 * way the main window does after a game and reads it back in both tabs' lists and own-row panels.
 * The other points the URL at a path the server does not serve and expects empty lists with the
 * own row hidden.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class RankTests
    {
        /// <summary>
        /// Only active rows are counted, so inactive rows left in the grid are ignored.
        /// </summary>
        private static WndNewRankItemMono[] Rows(GameObject grid)
        {
            return grid.GetComponentsInChildren<WndNewRankItemMono>().Where(r => r.gameObject.activeInHierarchy).ToArray();
        }

        [Fact]
        public void TheRecordMgrNewMainPostsComesBackInTheRankWindowsListAndOwnRow()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            using (LeaderboardServer board = new LeaderboardServer())
            {
                ServerConfig.LeaderboardUrl = board.Url;
                Lobby.Start();
                // Rank and best record are set just before OnUpdatePlayerRankData so that this
                // call posts them to the local server.
                GameDataManager.PlayerRank = 520;
                GameDataManager.PlayerRecordsMax = "37";
                // what LaunchManager's game-over callback calls on the return to the lobby
                MgrNewMain.instance.OnUpdatePlayerRankData();
                EngineHost.Run(2);

                Lobby.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnLeaderboard);
                EngineHost.Run(2);
                WndNewRankMono rank = BaseWndSingleton<WndNewRank, WndNewRankMono>.Instance.mono;
                Assert.True(rank.objPanel_1.activeInHierarchy);
                // Assert.Single fails unless exactly one active row is shown: the only record on
                // the local server is the player's own.
                WndNewRankItemMono row = Assert.Single(Rows(rank.objGrid_1));
                Assert.Equal(GameDataManager.PlayerNickname, row.txtRankPlayerName.text);
                Assert.True(row.objRank_1.activeSelf);
                Assert.Equal("21", row.txtRankValue.text);
                Assert.True(rank.objSelf_1.gameObject.activeSelf);
                Assert.Equal("21", rank.objSelf_1.txtRankValue.text);

                // Switching to the second tab hides the first panel, and its list shows the 37 set
                // as the best record.
                Lobby.Click(rank.objToggle_2);
                EngineHost.Run(2);
                Assert.False(rank.objPanel_1.activeInHierarchy);
                Assert.Equal("37", Assert.Single(Rows(rank.objGrid_2)).txtRankValue.text);
                Assert.Equal("37", rank.objSelf_2.txtRankValue.text);
                Assert.Empty(EngineHost.Exceptions);
            }
        }

        [Fact]
        public void WhenTheServerAnswersAnErrorTheRankWindowStaysEmpty()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            using (LeaderboardServer board = new LeaderboardServer())
            {
                // The added path makes the request fail, and the window must still open with no
                // rows and without throwing.
                ServerConfig.LeaderboardUrl = board.Url + "/missing";
                Lobby.Start();
                Lobby.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnLeaderboard);
                EngineHost.Run(2);
                WndNewRankMono rank = BaseWndSingleton<WndNewRank, WndNewRankMono>.Instance.mono;
                Assert.True(rank.gameObject.activeInHierarchy);
                Assert.Empty(Rows(rank.objGrid_1));
                Assert.False(rank.objSelf_1.gameObject.activeSelf);
                Assert.Empty(EngineHost.Exceptions);
            }
        }
    }
}
