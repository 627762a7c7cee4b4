/*
 * Fight tests of death and what follows it: the revive panel's free and ad revives, giving up, the
 * pause menu, the level-up skill offer with its account reward, and the lottery wheel a boss
 * drops. Each test enters a fight through Fight.Start. Lethal damage comes from Die or a direct
 * OnDamage call credited to an enemy, and clicks go through the statically imported Lobby.Click.
 * Several tests step the engine once after a panel appears before clicking in it. Every test ends
 * by asserting no engine exceptions were recorded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

using static Game.Tests.Lobby;

namespace Game.Tests
{
    public class DeathTests
    {
        /// <summary>Starts chapter 1, takes the first skill and lets the first monster deal the player a deadly blow.</summary>
        private static void StartAndDie()
        {
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            Die();
        }

        /// <summary>
        /// Damage equal to current health is credited to the first enemy, so at least one must
        /// exist; StartAndDie waits up to 600 steps for one.
        /// </summary>
        private static void Die()
        {
            Fight.Player.OnDamage(Fight.Player.Health, Fight.Enemies()[0].OwnerID);
            Assert.True(Fight.Player.HasDead);
        }

        /// <summary>
        /// Counts live SkillCollider objects: 0 while the player lies dead, and 4 a few steps after
        /// a revive.
        /// </summary>
        private static int Blades()
        {
            return UnityEngine.Object.FindObjectsOfType<SkillCollider>().Length;
        }

        [Fact]
        public void AFallenPlayerRevivesFreeOnceAndFallingAgainEndsTheFightInTheResult()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            StartAndDie();
            Assert.Equal(0, Blades());
            RevivePanel revive = Fight.UI.RevivePanel;
            Assert.True(Fight.Wait(() => revive.gameObject.activeSelf));
            Assert.True(revive.FreeBtn.activeSelf);
            Assert.Equal("x1", revive.FreeTxt.text);
            Assert.Equal("观看广告", revive.AdTxt.text);
            Assert.Equal("离开", revive.GiveUpTxt.text);
            EngineHost.Step();

            // The free revive restores full health, hides the panel and sets ReviveFrist to 1.
            Click(revive.FreeBtn);
            Assert.False(revive.gameObject.activeSelf);
            Assert.False(Fight.Player.HasDead);
            Assert.Equal(Fight.Player.MaxHealth, Fight.Player.Health);
            Assert.Equal(1, GameDataManager.ReviveFrist);
            Assert.Equal(0, GameDataManager.DieWaitForAds);
            EngineHost.Run(5);
            Assert.Equal(4, Blades());

            // With the free revive spent, the second fall leaves the revive panel hidden and ends
            // the fight on the result panel, which names stage 1-1.
            Die();
            Assert.True(Fight.Wait(() => Fight.UI.ResultPanel.gameObject.activeSelf));
            Assert.False(revive.gameObject.activeSelf);
            Assert.Equal(GameModeBase.ModeState.End, Fight.State);
            Assert.Equal("1-1", Fight.UI.ResultPanel.LevelTxt.text);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void OnceTheFreeReviveIsSpentOnlyTheAdRevives()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // Setting ReviveFrist to 1 before the fight marks the free revive as spent, so the
            // free button must stay hidden.
            GameDataManager.ReviveFrist = 1;
            StartAndDie();
            RevivePanel revive = Fight.UI.RevivePanel;
            Assert.True(Fight.Wait(() => revive.gameObject.activeSelf));
            Assert.False(revive.FreeBtn.activeSelf);
            EngineHost.Step();

            Click(revive.AdBtn);
            Assert.False(Fight.Player.HasDead);
            Assert.False(revive.gameObject.activeSelf);
            Assert.Equal(0, GameDataManager.ReviveFree);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AnAdReviveLeavesEachPassiveAsItStoodBeforeTheFallOnce()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            GameDataManager.ReviveFrist = 1;
            Fight.Start(1);
            int max = Fight.Player.MaxHealth;
            Assert.Equal("100000", Fight.ChooseSkill(Fight.UI.SkillPanel2).Id);
            // Passive 100002, added through the RPC, gives a second buff. Each buff is recorded as
            // its id, an x and its stack count, as in 100000_42x1.
            Fight.Player.RPC_SetPassiveSkillIdList("100002");
            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            string[] buffs = Fight.Player.BuffManager.List.ConvertAll(b => b.Id + "x" + b.CurSuperpositionCount).ToArray();
            Assert.Equal(new[] { "100000_42x1", "100002_16x1" }, buffs);
            // Twice the health overkills, so the check below covers damage that goes past zero.
            Fight.Player.OnDamage(Fight.Player.Health * 2, Fight.Enemies()[0].OwnerID);
            Assert.True(Fight.Player.HasDead);
            RevivePanel revive = Fight.UI.RevivePanel;
            Assert.True(Fight.Wait(() => revive.gameObject.activeSelf));
            EngineHost.Step();

            Click(revive.AdBtn);
            Assert.False(Fight.Player.HasDead);
            Assert.Equal(buffs, Fight.Player.BuffManager.List.ConvertAll(b => b.Id + "x" + b.CurSuperpositionCount));
            // The ad revive raises max health by 10%, rounded (500 becomes 550), and refills
            // health to the new maximum.
            Assert.Equal(Mathf.RoundToInt(max * 1.1f), Fight.Player.MaxHealth);
            Assert.Equal(Fight.Player.MaxHealth, Fight.Player.Health);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void GivingUpShowsTheResultAndItsGoldIsKept()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            // Gold is read before any kill, so the account must end with this amount plus the
            // fight's gold once the result is shown.
            long gold = GameDataManager.PlayerCurrencyGD;
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.True(Fight.PlayUntil(() => WndGameConsole.Instance.gold > 0 && Fight.Enemies().Count > 0, 3000));
            Die();
            RevivePanel revive = Fight.UI.RevivePanel;
            Assert.True(Fight.Wait(() => revive.gameObject.activeSelf));
            EngineHost.Step();

            Click(revive.GiveUpBtn);
            Assert.False(revive.gameObject.activeSelf);
            Assert.True(Fight.UI.ResultPanel.gameObject.activeSelf);
            Assert.Equal(GameModeBase.ModeState.End, Fight.State);
            Assert.True(Fight.Player.HasDead);
            EngineHost.Run(60);
            Assert.Equal(WndGameConsole.Instance.gold.ToString(), Fight.UI.ResultPanel.GoldTxt.text);
            Assert.Equal(gold + WndGameConsole.Instance.gold, GameDataManager.PlayerCurrencyGD);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void PauseStopsTheFightListsTheLearnedSkillsResumesAndQuitsToTheLobby()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            PassiveData skill = Fight.ChooseSkill(Fight.UI.SkillPanel2);
            EngineHost.Run(30);
            WndFightPauseMono pause = Fight.UI.pauseMono;
            // Pausing sets Time.timeScale to 0; the 60-step drag below must then move neither the
            // player nor the sub-mission's TotalHp.
            Click(WndGameConsole.Instance.mono.btnSuspend.gameObject);
            Assert.True(pause.gameObject.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("游戏暂停", pause.txtTitle.text);
            // Exactly one learned skill is listed: the one chosen at the start, at level 1.
            WndLearnPassiveItem item = Assert.Single(pause.Grid.GetComponentsInChildren<WndLearnPassiveItem>());
            Assert.Equal(BaseRefDataSingleton<RefPassiveDataList, PassiveData>.Instance.GetName(skill), item.Text.text);
            Assert.Equal("Lv.1", item.LevelTxt.text);
            Vector3 at = Fight.Player.transform.position;
            int budget = Fight.Mission.CurSubMission.TotalHp;
            Fight.Drag(() => new Vector3(0.1f, 0f, 0f), () => false, 60);
            Assert.Equal(at, Fight.Player.transform.position);
            Assert.Equal(budget, Fight.Mission.CurSubMission.TotalHp);

            Click(pause.btnContinue.gameObject);
            Assert.False(pause.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Fight.Drag(() => new Vector3(0.1f, 0f, 0f), () => false, 30);
            // After resuming, the same drag moves the player within 30 steps.
            Assert.NotEqual(at, Fight.Player.transform.position);

            Click(WndGameConsole.Instance.mono.btnSuspend.gameObject);
            Click(pause.btnHome.gameObject);
            Assert.True(pause.ConfirmPanel.gameObject.activeSelf);
            EngineHost.Step();
            // Cancel closes only the confirm panel and leaves the pause menu open; OK then leaves
            // the fight.
            Click(pause.ConfirmPanel.BtnCancel);
            Assert.False(pause.ConfirmPanel.gameObject.activeSelf);
            Assert.True(pause.gameObject.activeSelf);
            Click(pause.btnHome.gameObject);
            Click(pause.ConfirmPanel.BtnOk);
            // Back in the lobby, the test waits until MgrNewUI reports InitDown, then checks that
            // the Main scene is active and the time scale is back to 1.
            Assert.True(EngineHost.RunUntil(() => BaseMgrSingleton<MgrNewUI>.Instance.InitDown, 600));
            EngineHost.Run(10);
            Assert.Equal("Main", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AFullExpBarOffersASkillAtTheDoorAndTheResultsExpLevelsUpTheAccount()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            long diamonds = GameDataManager.PlayerCurrencyCT;
            WndGameConsoleMono console = WndGameConsole.Instance.mono;
            // The test plays up to 6000 steps until the exp bar fills. The skill offer then pauses
            // the fight with the door already open.
            Assert.True(Fight.PlayUntil(() => Fight.UI.SkillPanel.gameObject.activeSelf, 6000));
            Assert.True(Fight.Mission.Door.Open);
            Assert.True(WndGameConsole.Instance.IsLevelUp);
            Assert.Equal("Lv.1", console.Level.text);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(GameModeBase.ModeState.MissionPause, Fight.State);

            // Choosing the skill raises the fight level to 2 and resumes both time and the
            // mission.
            PassiveData skill = Fight.ChooseSkill(Fight.UI.SkillPanel);
            Assert.False(Fight.UI.SkillPanel.gameObject.activeSelf);
            Assert.Contains(skill.Id, Fight.Player.ppData.PassiveSkillList);
            Assert.Equal("Lv.2", console.Level.text);
            Assert.False(WndGameConsole.Instance.IsLevelUp);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(GameModeBase.ModeState.MissionStart, Fight.State);

            // At the result, the account level-up panel shows level 2 and pays 10 diamonds, and
            // the stored level-up JSON holds Level 2.
            Assert.True(Fight.PlayUntil(() => Fight.UI.ResultPanel.gameObject.activeSelf, 9000));
            LevelUpPanel levelUp = Fight.UI.LevelUpPanel;
            Assert.True(levelUp.gameObject.activeSelf);
            Assert.Equal("Lv.2", levelUp.LevelTxt.text);
            Assert.Equal("x10", levelUp.DiamondTxt.text);
            Assert.Equal(diamonds + 10, GameDataManager.PlayerCurrencyCT);
            Assert.Equal(2, JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData).Get("Level").GetInt());
            EngineHost.Step();
            Click(levelUp.CloseBtn);
            Assert.False(levelUp.gameObject.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ABossBeforeTheChaptersEndDropsTheWheelWhosePrizesArePaidBeforeTheDoorOpens()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // The setup action sets CurrentLevel to 3 before the chapter-2 fight starts, and the
            // boss met at level 4 must then drop the wheel with the door still shut.
            Fight.Start(2, () => GameDataManager.CurrentLevel = 3);
            Assert.True(Fight.PlayUntil(() => UnityEngine.Object.FindObjectOfType<LotteryModel>() != null, 20000));
            Assert.Equal(4, Fight.Mission.LevelId);
            Assert.False(Fight.Mission.Door.Open);
            Assert.Equal(0, GameDataManager.HasLottery);
            LotteryModel model = UnityEngine.Object.FindObjectOfType<LotteryModel>();
            WndLottery wheel = Fight.UI.LotteryPanel;
            EngineHost.Run(40);
            Assert.Equal(0f, model.transform.position.y);
            // The player walks toward the dropped model until the wheel opens; by then the model
            // is hidden.
            Fight.Drag(() => Fight.Toward(model.transform.position - Fight.Player.transform.position, 0f), () => wheel.gameObject.activeSelf, 600);
            Assert.True(wheel.gameObject.activeSelf);
            Assert.False(model.gameObject.activeSelf);
            Assert.True(wheel.UnAdsObj.activeSelf);
            Assert.False(wheel.AdsObj.activeSelf);
            // The slice [1..] skips the first slot and compares the remaining five prize types.
            Assert.Equal(new[] { RewardType.Gold, RewardType.Diamond, RewardType.Skill, RewardType.Gold, RewardType.Diamond }, Array.ConvertAll(wheel.Locations, l => l.Type)[1..]);
            Assert.Equal("x150", wheel.Locations[1].RewardName.text);
            Assert.Equal("剩余次数:3", wheel.RemainTxt.text);
            EngineHost.Step();

            long gold = GameDataManager.PlayerCurrencyGD;
            // Seeding the random state with 0 makes the spin land the same way each run; here it
            // pays the 150 gold shown on slot 1.
            UnityEngine.Random.InitState(0);
            Click(wheel.castObj);
            Click(wheel.returnObj);
            Assert.True(wheel.gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => wheel.RewardPanel.gameObject.activeSelf, 400));
            Assert.False(wheel.gameObject.activeSelf);
            Assert.Equal("恭喜获得", wheel.RewardPanel.TxtTitle.text);
            Assert.Equal(gold + 150, GameDataManager.PlayerCurrencyGD);
            EngineHost.Step();
            Click(wheel.RewardPanel.BtnOk);
            Assert.True(wheel.gameObject.activeSelf);
            Assert.True(wheel.AdsObj.activeSelf);
            Assert.False(Fight.Mission.Door.Open);

            UnityEngine.Random.InitState(0);
            // The ad spin leaves PlayerAdsRewardCount at 2 and lowers the remaining spins from 3
            // to 2. With the same seed, its prize lifts the total gain to 750, which is 600 more
            // than the first spin paid.
            Click(wheel.vedioObj);
            Assert.Equal(2, GameDataManager.PlayerAdsRewardCount);
            Assert.Equal("剩余次数:2", wheel.RemainTxt.text);
            Click(wheel.returnObj);
            Assert.True(wheel.gameObject.activeSelf);
            Assert.True(EngineHost.RunUntil(() => wheel.RewardPanel.gameObject.activeSelf, 400));
            Assert.Equal(gold + 750, GameDataManager.PlayerCurrencyGD);
            Click(wheel.RewardPanel.BtnOk);
            // Closing this second reward hides the wheel and only then opens the door; once level
            // 5 is reached, HasLottery reads 1.
            Assert.False(wheel.gameObject.activeSelf);
            Assert.True(Fight.Mission.Door.Open);
            Assert.True(Fight.PlayUntil(() => Fight.Mission.LevelId == 5, 3000));
            Assert.Equal(1, GameDataManager.HasLottery);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
