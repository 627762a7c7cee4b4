/*
 * Plays a fresh player's first fights from the lobby. Battle clicks the lobby's Battle button and
 * waits for a running mission. The first test steers the player through the tutorial's guide
 * sub-missions and records each HandGuideLevel change until the result panel shows, then returns
 * home and starts the next fight. The second test presets an unfinished tutorial and checks that
 * it restarts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TutorialFightTests
    {
        //presses Battle in the lobby and runs until the fight's first mission is on
        private static void Battle()
        {
            Lobby.Click(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnBattle);
            // Waiting for all three conditions lets callers read Fight.Mission and its
            // sub-missions right after Battle returns; the assert fails if they don't all hold
            // within the 600 limit.
            Assert.True(EngineHost.RunUntil(() => GameModeManager.Instance != null && GameModeManager.Instance.CurMission != null && Fight.State != GameModeBase.ModeState.Start, 600));
        }

        [Fact]
        public void ANewPlayersFirstFightIsTheTutorialWhoseGuideStepsLeadToTheResultAndTheNextFightEndsTheGuide()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Lobby.Start();
            Battle();
            Assert.Equal(0, Fight.Mission.LevelId);
            Assert.Equal(new[] { typeof(SubMission_GuideMove), typeof(SubMission_GuideMoveKillEnemy), typeof(SubMission_GuideSpawn), typeof(SubMission_GuideSpawn), typeof(SubMission_GuideFinish) },
                Array.ConvertAll(Fight.Mission.Missions, m => m.GetType()));
            WndGuide guide = Fight.UI.WndGuide;
            Assert.Equal("拖动摇杆移动", guide.TipsTxt.text);
            Assert.True(guide.TipsTxt.gameObject.activeInHierarchy);
            Assert.True(guide.Hand.gameObject.activeInHierarchy);
            Assert.False(WndGameConsole.Instance.mono.LevelIcon.gameObject.activeSelf);
            // With no input for 120 runs, the first step must stay current and HandGuideLevel must
            // stay at 0, so the move step doesn't finish on its own.
            EngineHost.Run(120);
            Assert.Equal(0, Fight.Mission.SubMissionIndex);
            Assert.Equal(0, GameDataManager.HandGuideLevel);

            SubMission_GuideMove move = (SubMission_GuideMove)Fight.Mission.CurSubMission;
            // Drag keeps steering along the flat offset from the player to the destination until
            // the current sub-mission is no longer the move step.
            Fight.Drag(() => Fight.Toward(move.Destination.position - Fight.Player.transform.position, 0f), () => Fight.Mission.CurSubMission != move, 600);
            Assert.Equal(1, GameDataManager.HandGuideLevel);
            Assert.Equal("靠近敌人自动攻击", guide.TipsTxt.text);
            Assert.Single(Fight.Enemies());

            List<int> steps = new List<int> { 1 };
            Assert.True(Fight.PlayUntil(() =>
            {
                // A value is added only when it differs from the last one, so a level held over
                // many frames is recorded once; the expected 1 to 5 means each step was reached in
                // order with none skipped.
                if (GameDataManager.HandGuideLevel != steps[steps.Count - 1])
                {
                    steps.Add(GameDataManager.HandGuideLevel);
                }
                return Fight.UI.ResultPanel.gameObject.activeSelf;
            }, 6000));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, steps);
            Assert.Empty(Fight.Enemies());
            EngineHost.Run(30);
            Assert.Equal("0-0", Fight.UI.ResultPanel.LevelTxt.text);

            Lobby.Click(Fight.UI.ResultPanel.HomeBtn);
            Assert.True(EngineHost.RunUntil(() => BaseMgrSingleton<MgrNewUI>.Instance.InitDown, 600));
            EngineHost.Run(10);
            Assert.Equal(5, GameDataManager.HandGuideLevel);
            // Energy is 20 here and 15 after the next Battle, so the level 1 fight takes 5, and
            // HandGuideLevel moves from 5 to 6 once that fight starts.
            Assert.Equal(20, GameDataManager.Energy);
            Battle();
            Assert.Equal(1, Fight.Mission.LevelId);
            Assert.Equal(15, GameDataManager.Energy);
            Assert.Equal(6, GameDataManager.HandGuideLevel);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void APlayerWhoLeftTheTutorialUnfinishedPlaysItAgainFromItsFirstStepForNoEnergy()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // Setting these before Lobby.Start makes the player appear to have left the tutorial
            // at guide step 3.
            GameDataManager.RetryInitData = 0;
            GameDataManager.HandGuideLevel = 3;
            Lobby.Start();
            // This is read after Lobby.Start, so the check below shows that the restarted tutorial
            // took no energy.
            int energy = GameDataManager.Energy;
            Battle();
            Assert.Equal(0, Fight.Mission.LevelId);
            Assert.Equal(0, Fight.Mission.SubMissionIndex);
            Assert.Equal(0, GameDataManager.HandGuideLevel);
            Assert.Equal(energy, GameDataManager.Energy);
            Assert.Equal("拖动摇杆移动", Fight.UI.WndGuide.TipsTxt.text);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
