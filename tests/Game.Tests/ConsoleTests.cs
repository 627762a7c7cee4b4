/*
 * UI tests of the fight console, the debug and cheat panels, and the fight's test button. They
 * drive the game through the Fight, Lobby, GUI and EngineHost helpers, and each ends with no
 * recorded engine exceptions. The console test checks the starting stage, level and zero gold,
 * then plays until gold is earned. The debug test walks through the panels press by press,
 * stepping the engine once after each press. The last test clicks the test button and checks the
 * passive in both the player's data and its skill component.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ConsoleTests
    {
        [Fact]
        public void TheFightConsoleShowsTheStageTheLevelAndTheGoldEarned()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            WndGameConsoleMono console = Fight.UI.consoleMono;
            Assert.True(console.gameObject.activeInHierarchy);
            Assert.Equal("1", console.txtStage.text);
            Assert.True(console.LevelIcon.gameObject.activeSelf);
            Assert.Equal("Lv.1", console.Level.text);
            Assert.Equal("0", console.txtGold.text);

            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.True(Fight.PlayUntil(() => WndGameConsole.Instance.gold > 0, 3000));
            // Gold is compared only after 120 further steps, so the text must match the total as
            // it then stands, not the first amount earned.
            EngineHost.Run(120);
            Assert.Equal(WndGameConsole.Instance.gold.ToString(), console.txtGold.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheDebugPanelOpensTheCheatPanelWhoseGuideToggleIsKeptAndBothClose()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            Assert.True(McDebug.isShow);
            GUI.Press("openDebug");
            EngineHost.Step();
            Assert.False(McDebug.isShow);
            Assert.True(McDebugCheat.isShow);

            GUI.Press("OpenGuideAndCG");
            EngineHost.Step();
            // Pressing the toggle stores 0 under localSetIsOpenGuideAndCG and clears
            // IsOpenGuideAndCG, so the choice is held in PlayerPrefs.
            Assert.Equal(0, PlayerPrefs.GetInt("localSetIsOpenGuideAndCG"));
            Assert.False(McDebugCheat.IsOpenGuideAndCG);

            GUI.Press("Back");
            EngineHost.Step();
            Assert.True(McDebug.isShow);
            // The cheat panel is reopened before CloseDebug so that the close is checked to hide
            // both panels at once.
            GUI.Press("openDebug");
            EngineHost.Step();
            GUI.Press("CloseDebug");
            EngineHost.Step();
            Assert.False(McDebug.isShow);
            Assert.False(McDebugCheat.isShow);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheFightsTestButtonGivesThePlayerTheVigorPassive()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.DoesNotContain("100029", Fight.Player.ppData.PassiveSkillList);
            Lobby.Click(Fight.UI.TestBtn, 1);
            Assert.Contains("100029", Fight.Player.ppData.PassiveSkillList);
            Assert.Contains(Fight.Player.SkillComponent.PassiveSkills, s => s.RuneskillData.SkillId == "100029");
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
