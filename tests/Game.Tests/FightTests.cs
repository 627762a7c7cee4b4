/*
 * End-to-end fight tests built on Fight: each enters chapter 1 from the lobby and drives the fight
 * through the joystick, the skill panels, the door and the saved data, then checks missions,
 * movement, weapon blades, spawning, the armour's active skill and the rewards. Each test starts
 * with Fresh.Enter, so its body runs once inside a new copy of the game with its own saved-data
 * folder. Mission layouts are compared by the runtime types of their sub-missions, in order. The
 * tests don't share state; each one sets up the save it needs.
 */
using System;
using System.Collections.Generic;
using GCenter.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FightTests
    {
        /// <summary>
        /// Maps each sub-mission to its runtime type, so a level's layout can be compared as an
        /// ordered array of types.
        /// </summary>
        private static Type[] Kinds(MissionManager mission)
        {
            return Array.ConvertAll(mission.Missions, m => m.GetType());
        }

        [Fact]
        public void AChapterIsPlayedThroughItsMissionsAndDoorToTheResultAndItsRewardsAreKeptInTheLobby()
        {
            // Outside a fresh copy this reruns the whole method inside one and returns true, so
            // the outer run stops here; inside the copy it returns false and the test body goes
            // on.
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            // Gold and the number of owned equipment items are recorded before the fight, so the
            // rewards can be checked as differences at the end.
            long gold = GameDataManager.PlayerCurrencyGD;
            int equips = JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).GetLength();
            Assert.Equal(1, Fight.Mission.LevelId);
            Assert.Equal(new[] { typeof(SubMission_ClearAllMonster), typeof(SubMission_ReachPos), typeof(SubMission_ClearAllMonster) }, Kinds(Fight.Mission));
            // On entry the fight stops on the opening skill choice: SkillPanel2 is open and the
            // mode is paused until a skill is taken.
            Assert.True(Fight.UI.SkillPanel2.gameObject.activeSelf);
            Assert.Equal(GameModeBase.ModeState.MissionPause, Fight.State);

            // PlayUntil takes the offered skills, fights and walks through the door; 6000 frames
            // is the limit for clearing level 1 and reaching level 2's first running mission.
            Assert.True(Fight.PlayUntil(() => Fight.Mission.LevelId == 2 && Fight.State == GameModeBase.ModeState.MissionStart, 6000));
            Assert.Equal(new[] { typeof(SubMission_ClearFixedMonster), typeof(SubMission_Clock), typeof(SubMission_Boss), typeof(SubMission_ClearAllMonster) }, Kinds(Fight.Mission));
            // Level 2's door object starts hidden.
            Assert.False(Fight.Mission.Door.gameObject.activeSelf);

            Assert.True(Fight.PlayUntil(() => Fight.UI.ResultPanel.gameObject.activeSelf, 9000));
            // Extra frames let the result panel fill its texts before they are read.
            EngineHost.Run(30);
            ResultPanel result = Fight.UI.ResultPanel;
            Assert.Equal("1-2", result.LevelTxt.text);
            Assert.Equal("+100", result.ExpTxt.text);
            Assert.Equal(WndGameConsole.Instance.gold.ToString(), result.GoldTxt.text);
            Assert.True(WndGameConsole.Instance.gold > 0);
            // Saved gold must have grown by exactly the gold shown for this fight, counted from
            // the value recorded before it.
            Assert.Equal(gold + WndGameConsole.Instance.gold, GameDataManager.PlayerCurrencyGD);
            Assert.True(JsonUtilityPlus.ToObject(GameDataManager.PlayerEquipData).GetLength() > equips);
            // Clearing levels 1 and 2 leaves the saved current level at 3.
            Assert.Equal(3, GameDataManager.CurrentLevel);
            Assert.False(Fight.Mission.Door.Open);

            Lobby.Click(result.HomeBtn);
            // The home button reloads the lobby; the test waits up to 600 frames for the UI
            // manager to finish its setup.
            Assert.True(EngineHost.RunUntil(() => BaseMgrSingleton<MgrNewUI>.Instance.InitDown, 600));
            EngineHost.Run(10);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(GameRoomState.None, LaunchManager.instance.gameRoomState);
            // Leaving the fight resets the room state and leaves the network room.
            Assert.False(GCenterNetwork.InRoom);
            Assert.Equal(GameDataManager.PlayerCurrencyGD.ToString(), BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.txtGold.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheJoystickMovesThePlayerAndItsWeaponBladesCircleItAndCutEnemies()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            // ChooseSkill returns the data of the tapped item, so its id can be looked up in the
            // player's passive skills.
            PassiveData skill = Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.Contains(skill.Id, Fight.Player.ppData.PassiveSkillList);
            Assert.Equal(GameModeBase.ModeState.MissionStart, Fight.State);
            Assert.False(Fight.UI.SkillPanel2.gameObject.activeSelf);

            Vector3 start = Fight.Player.transform.position;
            // Each drag asks for 0.1 units a frame for 30 frames, 3 units in all along +x and then
            // along +z; the asserts allow 2.5 to 3.5 on each axis.
            Fight.Drag(() => new Vector3(0.1f, 0f, 0f), () => false, 30);
            Fight.Drag(() => new Vector3(0f, 0f, 0.1f), () => false, 30);
            // A few frames after the stick is released let the player's position settle before it
            // is measured.
            EngineHost.Run(5);
            Vector3 moved = Fight.Player.transform.position - start;
            Assert.InRange(moved.x, 2.5f, 3.5f);
            Assert.InRange(moved.z, 2.5f, 3.5f);

            SkillCollider[] blades = UnityEngine.Object.FindObjectsOfType<SkillCollider>();
            // The chosen skill puts four blade colliders in the scene, and ten frames later the
            // first blade has moved.
            Assert.Equal(4, blades.Length);
            Vector3 before = blades[0].transform.position;
            EngineHost.Run(10);
            Assert.NotEqual(before, blades[0].transform.position);
            foreach (SkillCollider blade in blades)
            {
                Vector3 arm = blade.transform.position - Fight.Player.transform.position;
                arm.y = 0f;
                // Each blade lies on one of two rings, 2.5 or 4.5 units from the player on the
                // ground plane, within 0.01.
                Assert.True(Mathf.Abs(arm.magnitude - 2.5f) < 0.01f || Mathf.Abs(arm.magnitude - 4.5f) < 0.01f, "blade at " + arm.magnitude);
            }

            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            CharacterBaseCtrl enemy = Fight.Enemies()[0];
            int health = enemy.Health;
            // Toward with keep 2.5 holds the enemy on the inner ring: at 6 units away the step is
            // clamped to 0.15, at 2.6 it is 0.1, and at 2.4 it is -0.1, backing off.
            Fight.Drag(() => Fight.Toward(enemy.transform.position - Fight.Player.transform.position, 2.5f), () => enemy.HasDead || enemy.Health < health, 600);
            Assert.True(enemy.HasDead || enemy.Health < health);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WhileASkillIsBeingChosenTheFightWaitsAndTheJoystickDoesNotMoveThePlayer()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Assert.True(Fight.UI.SkillPanel2.gameObject.activeSelf);
            Vector3 start = Fight.Player.transform.position;
            // The current sub-mission's TotalHp is recorded; if it stays the same, nothing was
            // spawned while the panel was open.
            int budget = Fight.Mission.CurSubMission.TotalHp;
            Fight.Drag(() => new Vector3(0.1f, 0f, 0f), () => false, 60);
            EngineHost.Run(120);
            // The joystick was dragged for 60 frames and then 120 more frames ran, yet the player
            // hasn't moved, no enemy is out and the time scale is 0.
            Assert.Equal(start, Fight.Player.transform.position);
            Assert.Equal(budget, Fight.Mission.CurSubMission.TotalHp);
            Assert.Empty(Fight.Enemies());
            Assert.Equal(0f, Time.timeScale);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AClearingMissionEndsOnlyOnceItsWholeBudgetIsSpawnedAndItsLastEnemyIsDead()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            SubMission first = Fight.Mission.CurSubMission;
            // TotalHp reaching 0 means the whole budget has been spawned; 120 more frames pass,
            // and the mission must still be on the same sub-mission while its spawns live.
            Assert.True(EngineHost.RunUntil(() => first.TotalHp == 0, 1200));
            EngineHost.Run(120);
            List<CharacterBaseCtrl> spawned = Fight.Enemies();
            Assert.NotEmpty(spawned);
            Assert.Same(first, Fight.Mission.CurSubMission);

            // Only after the fight kills every recorded enemy does the mission move on, to index
            // 1, the second sub-mission.
            Assert.True(Fight.PlayUntil(() => Fight.Mission.CurSubMission != first, 3000));
            Assert.All(spawned, enemy => Assert.True(enemy.HasDead));
            Assert.Equal(1, Fight.Mission.SubMissionIndex);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void WornArmourGivesAnActiveSkillThatTheFightCastsAtTheFirstEnemy()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // WearArmour runs in the lobby before the chapter is entered, so the fight starts with
            // the armour worn.
            Fight.Start(1, Fight.WearArmour);
            SkillEntity shield = Assert.Single(Fight.Player.SkillComponent.ActiveSkills);
            Assert.Equal("10000001", shield.RuneskillData.SkillId);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            // The shield is not on cooldown before any enemy exists; it goes on cooldown within
            // 120 frames of the first spawn, which means it was cast.
            Assert.False(shield.IsInCD());

            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            Assert.True(EngineHost.RunUntil(() => shield.IsInCD(), 120));
            SkillCollider fx = Array.Find(UnityEngine.Object.FindObjectsOfType<SkillCollider>(), c => c.name.Contains("Captain_Shield"));
            Assert.NotNull(fx);
            EngineHost.Run(20);
            // After 20 frames the shield's collider is more than 3 units from the player, so it
            // has left the player's side.
            Assert.True(Vector3.Distance(fx.transform.position, Fight.Player.transform.position) > 3f);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AStaleSavedSkillChoiceOfTheWrongLengthIsDrawnAgain()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // The saved choice holds two ids; the panel must draw a new choice of three, give
            // every item data, and raise no exception.
            Fight.Start(1, () => { GameDataManager.SkillPanel2Choosen = "100000|100002"; });
            Assert.Empty(EngineHost.Exceptions);
            Assert.True(Fight.UI.SkillPanel2.gameObject.activeSelf);
            Assert.All(Fight.UI.SkillPanel2.ItemArr, i => Assert.NotNull(i.Dt));
            Assert.Equal(3, ValueParseTool.ToStrs(GameDataManager.SkillPanel2Choosen, '|').Length);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AFixedClearingMissionWaitsUntilTheRemainingEnemyHealthFallsToItsLimit()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            // Level 2 is reached as in the full play-through, and its first sub-mission must be a
            // fixed clearing mission.
            Assert.True(Fight.PlayUntil(() => Fight.Mission.LevelId == 2 && Fight.State == GameModeBase.ModeState.MissionStart, 6000));
            SubMission_ClearFixedMonster first = Assert.IsType<SubMission_ClearFixedMonster>(Fight.Mission.CurSubMission);
            SkillComponent_Normal blades = (SkillComponent_Normal)Fight.Player.SkillComponent;
            blades.Around_Inside.ActiveFx(false);
            // Both blade rings are turned off, so only the test's own damage kills enemies.
            blades.Around_Outside.ActiveFx(false);
            // each spawn is killed while health is left to spawn, so the last one lives
            while (first.TotalHp > 0)
            {
                // Waits until the budget is spent or a living enemy is out, whichever comes first.
                Assert.True(EngineHost.RunUntil(() => first.TotalHp == 0 || Fight.Enemies().Exists(e => !e.HasDead), 600));
                if (first.TotalHp > 0)
                {
                    // Twice an enemy's max health, dealt as damage from the player, kills every
                    // living spawn.
                    Fight.Enemies().FindAll(e => !e.HasDead).ForEach(e => e.OnDamage(e.MaxHealth * 2, Fight.Player.OwnerID));
                }
            }
            List<CharacterBaseCtrl> last = Fight.Enemies().FindAll(e => !e.HasDead);
            EngineHost.Run(120);
            int alive = 0;
            last.ForEach(e => alive += e.HasDead ? 0 : e.Health);
            // The survivors of the last spawn live for 120 frames; their summed health stays above
            // EndTotalHp, and the sub-mission doesn't end.
            Assert.True(alive > first.EndTotalHp);
            Assert.Same(first, Fight.Mission.CurSubMission);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
