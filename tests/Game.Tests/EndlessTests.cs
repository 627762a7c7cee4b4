/*
 * Drives endless mode end to end through the lobby UI. Each test returns early when Fresh.Enter
 * says so, and otherwise sets save data through GameDataManager, taps the endless button and plays
 * the fight with the Fight and EngineHost helpers. TapEndless and StartEndless take a callback
 * that runs after Lobby.Start and before the tap, so a test can change the level or read lobby
 * state first. StartEndless then waits for the nine-skills panel. ChooseThree, Fall and
 * FallAndLeave chain the skill pick, a deadly blow and leaving through the revive panel. The tests
 * check attempt counts, wave numbers, gold per wave and what is saved when a run ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class EndlessTests
    {
        /// <summary>
        /// Casts the running game mode, so the cast fails unless an endless run has started. Read
        /// it only after StartEndless or inside a condition that first checks
        /// GameModeManager.Instance.
        /// </summary>
        private static GameModeEndless Mode
        {
            get { return (GameModeEndless)GameModeManager.Instance.GameMode; }
        }

        /// <summary>A player who has reached chapter 2 (set up by inLobby) taps the main window's endless button.</summary>
        private static void TapEndless(Action inLobby)
        {
            GameDataManager.RetryInitData = 0;
            // Uses the same guide level that EquipmentTests sets for the state the tutorial
            // leaves.
            GameDataManager.HandGuideLevel = 6;
            Lobby.Start();
            // Runs between lobby start and the tap, so a Reach call here changes the button's
            // state before it is tapped.
            inLobby();
            Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnEndless);
        }

        private static void StartEndless(Action inLobby)
        {
            TapEndless(inLobby);
            // The null check on the manager short-circuits, so Mode is not read before a mode
            // exists. The run counts as started only once the nine-skills panel is active, within
            // 600 engine steps.
            Assert.True(EngineHost.RunUntil(() => GameModeManager.Instance != null && Mode.nineSkillsPanel != null && Mode.nineSkillsPanel.gameObject.activeSelf, 600));
            Assert.Empty(EngineHost.Exceptions);
        }

        private static void Reach(int level)
        {
            // Setting CurrentLevel alone does not redraw the main window; reopening it makes the
            // endless button and its texts reflect the new level.
            GameDataManager.CurrentLevel = level;
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.OpenAsMdiWnd();
        }

        /// <summary>The offered skills that combine with no other (so that learning them keeps each one).</summary>
        private static List<SkillToggleItem> Plain(NineSkillsPanel nine)
        {
            // Keeps only toggles whose skill has no entry in the combine table. Each learned id
            // can then be found as is in PassiveSkillList afterwards.
            return nine.skillToggleItems.FindAll(t => BaseRefDataSingleton<RefCombinePassiveList, CombinePassiveData>.Instance.GetDtByLearnSkill(t.Dt.Id).Count == 0);
        }

        /// <summary>Ticks three plain skills of the nine, takes them and confirms each; returns their ids.</summary>
        private static List<string> ChooseThree(NineSkillsPanel nine)
        {
            List<string> ids = new List<string>();
            // GetRange throws if fewer than three plain skills are offered.
            foreach (SkillToggleItem item in Plain(nine).GetRange(0, 3))
            {
                Click(item.gameObject);
                ids.Add(item.Dt.Id);
            }
            Click(nine.GetBtn);
            // Taking the skills opens one confirm step per chosen skill, so the confirm panel must
            // be visible before each of the three clicks.
            for (int i = 0; i < 3; i++)
            {
                Assert.True(nine.SkillConfirmPanel.gameObject.activeSelf);
                Click(nine.SkillConfirmPanel.NormalGetBtn);
            }
            return ids;
        }

        /// <summary>A blow of twice the player's health (the learned skills may soften it).</summary>
        private static void Fall()
        {
            // The damage source is the first enemy's owner id, so at least one enemy must exist.
            // Callers wait for enemies before calling this.
            Fight.Player.OnDamage(Fight.Player.MaxHealth * 2, Fight.Enemies()[0].OwnerID);
            Assert.True(Fight.Player.HasDead);
        }

        /// <summary>A deadly blow, then the revive panel's leave button: the endless result opens.</summary>
        private static EndlessResultPanel FallAndLeave()
        {
            Fall();
            RevivePanel revive = Fight.UI.RevivePanel;
            // The revive panel opens after the death, so the test waits for it instead of clicking
            // at once.
            Assert.True(Fight.Wait(() => revive.gameObject.activeSelf));
            EngineHost.Step();
            Click(revive.GiveUpBtn);
            Assert.True(Fight.UI.EndlessResultPanel.gameObject.activeSelf);
            EngineHost.Step();
            return Fight.UI.EndlessResultPanel;
        }

        [Fact]
        public void TheEndlessButtonStartsWavesAfterASkillChoiceAndTheEndKeepsTheDifficultyReachedAndItsGold()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // Captured inside the lobby callback after Reach, so the final balance check compares
            // against the gold held at the moment of the tap.
            long gold = 0;
            StartEndless(() =>
            {
                Reach(3);
                WndNewMainMono main = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
                Assert.False(main.btnEndlessMask.activeSelf);
                // With level 3 reached, the button is unmasked and shows all three attempts.
                Assert.Equal("剩余次数:3/3", main.txtEndlessLv.text);
                gold = GameDataManager.PlayerCurrencyGD;
            });
            Assert.Equal(15, GameDataManager.Energy);
            // Starting the run used one attempt: 3 before the tap, 2 after.
            Assert.Equal(2, GameDataManager.EndlessCount);
            Assert.IsType<SubMission_Endless>(Fight.Mission.CurSubMission);
            NineSkillsPanel nine = Mode.nineSkillsPanel;
            Assert.Equal(9, nine.skillToggleItems.FindAll(t => t.Dt != null).Count);
            Assert.Equal("第1波的技能", nine.TitleTxt.text);
            Assert.Equal("选择3个技能", nine.TitleDescTxt.text);
            // The game is paused and no enemies exist while the skill panel is open. After the
            // choice, timeScale returns to 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.Empty(Fight.Enemies());

            List<string> chosen = ChooseThree(nine);
            Assert.False(nine.gameObject.activeSelf);
            Assert.All(chosen, id => Assert.Contains(id, Fight.Player.ppData.PassiveSkillList));
            Assert.Equal(GameModeBase.ModeState.MissionStart, Fight.State);
            Assert.Equal(1f, Time.timeScale);
            WndGameConsoleMono console = WndGameConsole.Instance.mono;
            Assert.Equal("1", console.txtStage.text);
            // Gold follows the wave: wave 1 gives 100, wave 2 gives 200, and the test starting at
            // wave 21 sees 2100, i.e. 100 per wave.
            Assert.Equal(100, WndGameConsole.Instance.gold);

            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            // PlayUntil lets the fight run for up to 9000 steps until the wave counter reaches 2.
            Assert.True(Fight.PlayUntil(() => Mode.EndlessLevel == 2, 9000));
            Assert.Equal("2", console.txtStage.text);
            Assert.Equal(200, WndGameConsole.Instance.gold);
            // Progress is saved as JSON with the current wave. The last test loads such data to
            // resume a run.
            Assert.Equal(2, JsonUtility.FromJson<GameProgressData>(GameDataManager.GameProgressData).LevelId);
            // No skill round at wave 2. Rounds come at waves 1, 11 and 21, as the record test
            // shows.
            Assert.False(nine.gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));

            EndlessResultPanel result = FallAndLeave();
            Assert.Equal("难度2", result.LevelTxt.text);
            Assert.Equal("200", result.GoldTxt.text);
            Assert.Equal(2, GameDataManager.EndlessHighestLevel);
            Assert.Equal(gold + 200, GameDataManager.PlayerCurrencyGD);
            // Ending the run empties the saved progress, so the next run does not resume from wave
            // 2.
            Assert.Equal("", GameDataManager.GameProgressData);

            Click(result.HomeBtn);
            // Home reloads the lobby; the UI manager's InitDown flag and ten more steps give the
            // Main scene time to settle before its texts are read.
            Assert.True(EngineHost.RunUntil(() => BaseMgrSingleton<MgrNewUI>.Instance.InitDown, 600));
            EngineHost.Run(10);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            WndNewMainMono lobby = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
            Assert.Equal((gold + 200).ToString(), lobby.txtGold.text);
            // One attempt was used by this run, so the lobby now shows 2 of 3.
            Assert.Equal("剩余次数:2/3", lobby.txtEndlessLv.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void BeforeChapterTwoOrWithNoAttemptsLeftTheEndlessButtonOnlyHints()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            WneNewHintMono hint = null;
            TapEndless(() =>
            {
                // Before Reach the player has not reached the unlock level, so the button is
                // masked and a tap only shows a hint.
                Assert.True(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnEndlessMask.activeSelf);
                hint = BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.mono;
            });
            Assert.True(hint.gameObject.activeSelf);
            Assert.Equal("通关2-1后解锁", hint.txtMessage.text);
            // A refused tap uses no attempt.
            Assert.Equal(3, GameDataManager.EndlessCount);

            Reach(3);
            // With the level reached but no attempts left, the tap shows a different hint.
            GameDataManager.EndlessCount = 0;
            Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnEndless);
            Assert.Equal("今日次数已用完", hint.txtMessage.text);
            // 120 steps give any launch a chance to start. The room state stays None, the scene
            // stays Main and the energy stays at 20.
            EngineHost.Run(120);
            Assert.Equal(GameRoomState.None, LaunchManager.instance.gameRoomState);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(20, GameDataManager.Energy);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheNineSkillsTakeThreeTicksAndAWatchedAdAllowsAFourth()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartEndless(() => Reach(3));
            NineSkillsPanel nine = Mode.nineSkillsPanel;
            List<SkillToggleItem> items = Plain(nine);
            // The take button stays hidden until exactly the allowed number of skills is ticked.
            Assert.False(nine.GetBtn.activeSelf);
            for (int i = 0; i < 4; i++)
            {
                Click(items[i].gameObject);
            }
            // With three ticked, a fourth tick is ignored and its tick image stays off.
            Assert.False(items[3].toggleImgObj.activeSelf);
            Assert.Equal("已选择 3/3", nine.GetBtn_Count_Txt.text);
            Assert.True(nine.GetBtn.activeSelf);
            // Unticking one drops below the limit and hides the take button again.
            Click(items[2].gameObject);
            Assert.False(items[2].toggleImgObj.activeSelf);
            Assert.False(nine.GetBtn.activeSelf);

            // The extra-chance button raises the limit from 3 to 4 and hides itself, so it can be
            // used once per panel.
            Click(nine.GetMoreChanceBtn);
            Assert.Equal("选择4个技能", nine.TitleDescTxt.text);
            Assert.False(nine.GetMoreChanceBtn.activeSelf);
            Click(items[2].gameObject);
            Click(items[3].gameObject);
            Assert.Equal("已选择 4/4", nine.GetBtn_Count_Txt.text);
            // Items 0 to 3 are exactly the ticked set after items 2 and 3 are ticked again.
            List<string> learned = items.GetRange(0, 4).ConvertAll(i => i.Dt.Id);
            Click(nine.GetBtn);
            for (int i = 0; i < 4; i++)
            {
                Click(nine.SkillConfirmPanel.NormalGetBtn);
            }
            Assert.False(nine.gameObject.activeSelf);
            Assert.All(learned, id => Assert.Contains(id, Fight.Player.ppData.PassiveSkillList));
            Assert.Equal(GameModeBase.ModeState.MissionStart, Fight.State);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AHigherRecordStartsAtItsTenWithOneSkillRoundPerTenWavesAndARevivedFallEndsWithoutLoweringIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            GameDataManager.EndlessHighestLevel = 25;
            StartEndless(() => Reach(3));
            // A record of 25 starts the run at wave 21, and the gold matches it at 100 per wave.
            // By contrast, a record of 10 with saved progress at 10 starts at 10.
            Assert.Equal(21, Mode.EndlessLevel);
            Assert.Equal("21", WndGameConsole.Instance.mono.txtStage.text);
            Assert.Equal(2100, WndGameConsole.Instance.gold);
            NineSkillsPanel nine = Mode.nineSkillsPanel;
            List<string> learned = new List<string>();
            // One skill round is owed for each of waves 1, 11 and 21 already passed. They open one
            // after another before play resumes.
            foreach (string wave in new[] { "1", "11", "21" })
            {
                Assert.True(nine.gameObject.activeSelf);
                Assert.Equal("第" + wave + "波的技能", nine.TitleTxt.text);
                learned.AddRange(ChooseThree(nine));
            }
            Assert.False(nine.gameObject.activeSelf);
            Assert.All(learned, id => Assert.Contains(id, Fight.Player.ppData.PassiveSkillList));
            Assert.Equal(GameModeBase.ModeState.MissionStart, Fight.State);

            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            Fall();
            RevivePanel revive = Fight.UI.RevivePanel;
            Assert.True(Fight.Wait(() => revive.gameObject.activeSelf));
            EngineHost.Step();
            // The free revive brings the player back in the same run.
            Click(revive.FreeBtn);
            Assert.False(Fight.Player.HasDead);
            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            // The second fall opens the result directly with no revive panel, so only one revive
            // is offered here.
            Fall();
            EndlessResultPanel result = Fight.UI.EndlessResultPanel;
            Assert.True(Fight.Wait(() => result.gameObject.activeSelf));
            Assert.False(revive.gameObject.activeSelf);
            Assert.Equal("难度21", result.LevelTxt.text);
            Assert.Equal("2100", result.GoldTxt.text);
            // The reached wave 21 is below the record 25, so the record is kept.
            Assert.Equal(25, GameDataManager.EndlessHighestLevel);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheGoldLevelSendsRowsOfMonstersAtAnInvinciblePlayerAndEndsOnceTheyAreAllDown()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // CurrentLevel 6 is set in the callback before the fight starts, and the mission then
            // reports level id 6.
            Fight.Start(3, () => GameDataManager.CurrentLevel = 6);
            Assert.Equal(6, Fight.Mission.LevelId);
            // The gold level runs its gold sub-mission first and then a clear-all-monsters
            // sub-mission.
            Assert.Equal(new[] { typeof(SubMission_GoldMission), typeof(SubMission_ClearAllMonster) }, Array.ConvertAll(Fight.Mission.Missions, m => m.GetType()));
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            // After the skill choice the player carries an invincible buff for the gold phase.
            Assert.NotNull(Fight.Player.BuffManager.GetBuff(SkillEffectType.Invincible));

            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            Assert.Equal(3, Fight.Enemies().Count);
            // Three monsters arrive in a row at x near 14, checked to one decimal place.
            Assert.All(Fight.Enemies(), e => Assert.Equal(14f, e.transform.position.x, 1));
            int health = Fight.Player.Health;
            Fight.Player.OnDamage(Fight.Player.MaxHealth * 2, Fight.Enemies()[0].OwnerID);
            // A blow of twice the max health leaves health unchanged while the buff lasts.
            Assert.Equal(health, Fight.Player.Health);

            Assert.True(Fight.PlayUntil(() => Fight.Mission.CurSubMission is SubMission_ClearAllMonster, 1200));
            // Moving to the clear phase sets the sub-mission index to 1.
            Assert.Equal(1, Fight.Mission.SubMissionIndex);
            Assert.True(Fight.PlayUntil(() => Fight.UI.ResultPanel.gameObject.activeSelf, 3000));
            // The buff is removed by the time the result panel shows.
            Assert.Null(Fight.Player.BuffManager.GetBuff(SkillEffectType.Invincible));
            EngineHost.Run(30);
            // Level id 6 is displayed as 3-1.
            Assert.Equal("3-1", Fight.UI.ResultPanel.LevelTxt.text);
            Assert.True(WndGameConsole.Instance.gold > 0);
            Assert.True(GameDataManager.GameClear);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ARunResumedAtWaveTenOffersTheSkillChoiceAtWaveEleven()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            GameDataManager.EndlessHighestLevel = 10;
            // Saved progress at wave 10 makes the run resume there instead of at the record-based
            // start.
            GameDataManager.GameProgressData = JsonUtility.ToJson(new GameProgressData { GameMode = RoomType.BlateEndless, LevelId = 10, PlayerLevel = 1, ReviveCount = 1 });
            StartEndless(() => Reach(3));
            Assert.Equal(10, Mode.EndlessLevel);
            NineSkillsPanel nine = Mode.nineSkillsPanel;
            ChooseThree(nine);
            Assert.True(Fight.PlayUntil(() => Mode.EndlessLevel == 11, 9000));
            // Crossing from wave 10 to 11 reopens the skill panel, titled for wave 11.
            Assert.True(nine.gameObject.activeSelf);
            Assert.Equal("第11波的技能", nine.TitleTxt.text);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
