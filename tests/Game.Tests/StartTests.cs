/*
 * Starts the lobby and checks that the main window is active and that its level, gold and diamond
 * labels match the GameDataManager values, while energy and experience are checked only loosely.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheMainWindowShowsThePlayersLevelExpEnergyGoldAndDiamonds()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            WndNewMainMono main = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
            Assert.True(main.gameObject.activeInHierarchy);
            Assert.Equal(GameDataManager.PlayerLevel.ToString(), main.txtLv.text);
            Assert.Equal(GameDataManager.PlayerCurrencyGD.ToString(), main.txtGold.text);
            Assert.Equal(GameDataManager.PlayerCurrencyCT.ToString(), main.txtDiamond.text);
            // Only the energy before the slash is compared; the rest of the label is not asserted.
            Assert.StartsWith(GameDataManager.Energy + "/", main.txtEnergy.text);
            Assert.NotEqual("", main.txtExp.text);
        }
    }
}
