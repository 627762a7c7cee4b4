/*
 * Runs short fights to check skills and buffs: damage amounts, reach, cooldowns, deaths and
 * stacking burns. Fight.Start opens a chapter and Fight.ChooseSkill takes an offered skill. Spawn
 * places monsters from the monster table relative to the player with their AI paused, and Cast
 * makes one of them use a skill aimed at the player's position. EngineHost.Run and RunUntil
 * advance time, and their step counts bound how long each check may wait. Expected damage is
 * recomputed from Attack and Defense and truncated to int, the same form the assertions compare.
 */
using System;
using System.Collections.Generic;
using SkillTrigger.Buff;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SkillTests
    {
        /// <summary>A monster built from its data beside the player, as a mission spawns one, its AI held so that the test casts its skills.</summary>
        private static PlayerCtrl Spawn(int monsterId, Vector3 offset)
        {
            // The offset is added to the player's current position, so placements are relative to
            // wherever the player stands at spawn time.
            PlayerCtrl monster = RoomDataManager.instance.CreateMonster(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(monsterId), Fight.Player.transform.position + offset, Vector3.zero);
            monster.AiComponent.Pause = true;
            return monster;
        }

        /// <summary>
        /// Casts as the given character, targeting the player at its current position. The
        /// component is cast to SkillComponentBase, so a component of another type throws
        /// InvalidCastException.
        /// </summary>
        private static void Cast(CharacterBaseCtrl caster, string skillId)
        {
            ((SkillComponentBase)caster.SkillComponent).TryUseSkill(skillId, Fight.Player, Fight.Player.transform.position);
        }

        [Fact]
        public void AWornShieldFliesToTheFirstEnemyAndHitsItForAFifthOfThePlayersAttack()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            // The fight starts with the shield worn, and the test waits up to 600 steps for the
            // first enemy to appear.
            Fight.Start(1, Fight.WearArmour);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().Count > 0, 600));
            CharacterBaseCtrl enemy = Fight.Enemies()[0];
            int health = enemy.Health;

            // The hit lands while the enemy is over 10 units away, so the shield travelled to it.
            // Damage is the player's Attack × 0.2 minus the enemy's Defense, truncated; for
            // example, Attack 120 and Defense 4 give 24 − 4 = 20.
            Assert.True(EngineHost.RunUntil(() => enemy.Health < health, 120));
            Assert.True(Vector3.Distance(enemy.transform.position, Fight.Player.transform.position) > 10f);
            Assert.Equal(health - (int)(Fight.Player.Attack * 0.2f - enemy.Defense), enemy.Health);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ASlamHurtsTheEnemyWithinItsReachForTheSlimesAttackAndNeitherOneBeyondItNorTheSlimesOwnSide()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            EngineHost.Run(10); // the blades leave the player's side for their circles
            // Two slimes from the same data, one 0.6 units away and one 2.5, so both cast the same
            // slam.
            PlayerCtrl near = Spawn(1, new Vector3(0.6f, 0f, 0f));
            PlayerCtrl far = Spawn(1, new Vector3(2.5f, 0f, 0f));
            int health = Fight.Player.Health, nearHealth = near.Health;

            // Both slam, yet the player loses exactly one slam's damage, near.Attack − Defense, so
            // only the near slime reaches. The near slime is not hurt by its own side's slam.
            // After 90 steps both have finished and the skill is cooling down.
            Cast(far, "20000069");
            Cast(near, "20000069");
            Assert.True(near.isAttack && far.isAttack);
            EngineHost.Run(90);
            Assert.Equal(health - (int)(near.Attack - Fight.Player.Defense), Fight.Player.Health);
            Assert.Equal(nearHealth, near.Health);
            Assert.False(near.isAttack || far.isAttack);
            Assert.True(near.SkillComponent.InSkillCD("20000069"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheGolemsJumpLandsOnThePlayerWhoStaysAndItsFourBulletsFlyOutThroughItUntilItsHealthReachesZeroAndItDies()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            // The golem stands 4 units ahead, and the player's spot is recorded before the jump.
            PlayerCtrl golem = Spawn(3, new Vector3(0f, 0f, 4f));
            Vector3 spot = Fight.Player.transform.position;

            Cast(golem, "20000002");
            // The jump ends within 0.1 units of that spot and leaves the player at 0 health and
            // dead.
            Assert.True(EngineHost.RunUntil(() => Fight.Player.Health < Fight.Player.MaxHealth, 180));
            Assert.True(Vector3.Distance(golem.transform.position, spot) < 0.1f);
            Assert.Equal(0, Fight.Player.Health);
            Assert.True(Fight.Player.HasDead);
            // The four colliders whose names hold "109026_2" are counted as the bullets. Twenty
            // steps later each must be 5 to 9 units from the landing spot.
            SkillCollider[] bullets = Array.FindAll(UnityEngine.Object.FindObjectsOfType<SkillCollider>(), c => c.name.Contains("109026_2"));
            Assert.Equal(4, bullets.Length);
            EngineHost.Run(20);
            foreach (SkillCollider bullet in bullets)
            {
                Assert.InRange(Vector3.Distance(bullet.transform.position, spot), 5f, 9f);
            }
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheArchersBarrageShootsItsArrowsAtThePlayerInItsWayAndAnArrowThatReachesItHitsItForTheArrowsAttack()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            // The archer stands 8 units ahead.
            PlayerCtrl archer = Spawn(2, new Vector3(0f, 0f, 8f));
            int health = Fight.Player.Health;

            Cast(archer, "20000003");
            // The barrage shows up as three new enemies with MonsterId 5. The first one found
            // supplies the Attack used for the expected damage.
            Assert.True(EngineHost.RunUntil(() => Fight.Enemies().FindAll(e => e.ppData.MonsterId == 5).Count == 3, 60));
            CharacterBaseCtrl arrow = Fight.Enemies().Find(e => e.ppData.MonsterId == 5);
            Assert.True(EngineHost.RunUntil(() => Fight.Player.Health < health, 120));
            Assert.Equal(health - (int)(arrow.Attack - Fight.Player.Defense), Fight.Player.Health);
            Assert.False(archer.isAttack);
            Assert.True(archer.SkillComponent.InSkillCD("20000003"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ASlimeWhoseHealthReachesZeroDiesOnceLeavesTheEnemiesAndIsRemoved()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            // The slime is placed 3.5 units away and counts as an enemy. The test does not damage
            // it itself; it only waits up to 300 steps for it to die.
            PlayerCtrl slime = Spawn(1, new Vector3(3.5f, 0f, 0f));
            Assert.Contains(slime, Fight.Enemies());

            Assert.True(EngineHost.RunUntil(() => slime.HasDead, 300));
            Assert.Equal(0, slime.Health);
            Assert.DoesNotContain(slime, Fight.Enemies());
            // A further hit after death leaves health at 0, not negative.
            slime.OnDamage(10, Fight.Player.OwnerID);
            Assert.Equal(0, slime.Health);
            EngineHost.Run(70);
            // Unity's equality treats a destroyed object as null, so this shows the slime was
            // removed within 70 steps.
            Assert.True(slime == null);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheHealthPassiveChosenInTheFightAppliesItsBuffAndRaisesThePlayersMaxHealth()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            // No buffs are present before the passive is chosen.
            Assert.Empty(Fight.Player.BuffManager.List);
            int max = Fight.Player.MaxHealth;
            SkillPanelBase panel = Fight.UI.SkillPanel2;

            // The offered item with Id "100000" is picked and then confirmed with the normal get
            // button.
            Lobby.Click(Array.Find(panel.ItemArr, item => item.Dt.Id == "100000"));
            Lobby.Click(panel.SkillConfirmPanel.NormalGetBtn);
            Assert.Contains("100000", Fight.Player.ppData.PassiveSkillList);
            BuffBase buff = Assert.Single(Fight.Player.BuffManager.List);
            // The buff Id joins the skill Id and the MaxHealthUp enum value. One stack raises max
            // health by 10%, rounded; for example, 500 becomes 550. Current health is filled to
            // the new maximum.
            Assert.Equal("100000_" + (int)SkillEffectType.MaxHealthUp, buff.Id);
            Assert.Equal(1, buff.CurSuperpositionCount);
            Assert.Equal(Mathf.RoundToInt(max * 1.1f), Fight.Player.MaxHealth);
            Assert.Equal(Fight.Player.MaxHealth, Fight.Player.Health);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AFightLeftForTheLobbyStopsItsSkillsAndTheChapterEnteredAgainPlaysOnWithoutAScriptExceptionOnceTheFirstSkillOfferedIsTaken()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            // Pauses, goes home and confirms, then waits up to 600 steps for the lobby UI to
            // finish initialising, plus ten more steps.
            EngineHost.Run(30);
            WndFightPauseMono pause = Fight.UI.pauseMono;
            Lobby.Click(WndGameConsole.Instance.mono.btnSuspend.gameObject);
            Lobby.Click(pause.btnHome.gameObject, 1);
            Lobby.Click(pause.ConfirmPanel.BtnOk);
            Assert.True(EngineHost.RunUntil(() => BaseMgrSingleton<MgrNewUI>.Instance.InitDown, 600));
            EngineHost.Run(10);

            // The chapter is re-entered, the first offered skill is taken, and play runs until the
            // first sub-mission is passed. Doing this with no exception shows that the fight that
            // was left does not break the new one.
            Fight.Enter(1);
            PassiveData skill = Fight.ChooseSkill(Fight.UI.SkillPanel2);
            Assert.True(Fight.PlayUntil(() => Fight.Mission.SubMissionIndex > 0, 3000));
            Assert.Contains(skill.Id, Fight.Player.ppData.PassiveSkillList);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void ABurnFromHitsStacksUpToItsMaximumBurnsByItsStacksAndExpiresOneSecondAfterTheLastHit()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            PlayerCtrl slime = Spawn(1, new Vector3(0f, 0f, 9f));
            // A fixed damage-over-time effect: 2 per tick every 0.25 s for 1 s, applied at 100
            // probability, up to 3 stacks.
            SkillEffect burn = new SkillEffect
            {
                skillId = "69", shoterID = Fight.Player.OwnerID, buffTarget = SkillEffect.BuffTargetType.Beattacker, effectType = SkillEffectType.Dot,
                damageType = DamageType.Fixed, effectValue = 2f, effectTime = 1f, effectInterval = 0.25f, buffProbability = 100f, SuperpositionMax = 3
            };

            // The direct damage is zero, so only the burn changes health.
            slime.OnDamage(0, Fight.Player.OwnerID, new List<SkillEffect> { burn });
            BuffBase buff = Assert.Single(slime.BuffManager.List);
            Assert.Equal(1, buff.CurSuperpositionCount);
            // Three more hits raise the same buff to its cap of 3 stacks instead of adding new
            // buffs.
            for (int i = 0; i < 3; i++)
            {
                slime.OnDamage(0, Fight.Player.OwnerID, new List<SkillEffect> { burn });
            }
            Assert.Same(buff, Assert.Single(slime.BuffManager.List));
            Assert.Equal(3, buff.CurSuperpositionCount);
            int health = slime.Health;
            // At 3 stacks, one tick within 16 steps costs 2 × 3 = 6 health.
            EngineHost.Run(16);
            Assert.Equal(health - 6, slime.Health);

            // Fifty more steps pass the 1 second since the last hit. The buff is gone, and another
            // 30 steps bring no damage.
            EngineHost.Run(50);
            Assert.Empty(slime.BuffManager.List);
            health = slime.Health;
            EngineHost.Run(30);
            Assert.Equal(health, slime.Health);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
