/*
 * Checks that turning music and sound effects off in the settings window persists. The labels
 * change at once, the saved values become "0", background music stops, and reopening the window
 * shows both toggles still off.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void MusicAndSoundTurnedOffStayOffWhenTheSettingsOpenAgain()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            WndNewMainMono main = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
            WndNewSettingMono setting = BaseWndSingleton<WndNewSetting, WndNewSettingMono>.Instance.mono;
            Assert.False(setting.gameObject.activeInHierarchy);
            Lobby.Click(main.btnSetting);
            Assert.True(setting.gameObject.activeInHierarchy);
            Assert.True(setting.objToggleMusic.isOn);
            Assert.Equal("开", setting.txtMusicState_Language.text);

            // Setting isOn directly runs the toggles' change handling, so the labels switch to "关"
            // without a click.
            setting.objToggleMusic.isOn = false;
            setting.objToggleMusicBg.isOn = false;
            Assert.Equal("关", setting.txtMusicState_Language.text);
            Assert.Equal("关", setting.txtMusicBgState_Language.text);
            Lobby.Click(setting.objClose);
            Assert.False(setting.gameObject.activeInHierarchy);

            Lobby.Click(main.btnSetting);
            // Thirty steps let the reopened window refresh before its toggles are read.
            EngineHost.Run(30);
            Assert.False(setting.objToggleMusic.isOn);
            Assert.False(setting.objToggleMusicBg.isOn);
            Assert.Equal("0", GameDataManager.SystemBGM);
            Assert.Equal("0", GameDataManager.SystemSoundFx);
            Assert.False(MgrMusic.Instance.isPlayBGM);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
