/*
 * Fight tests of monster AI. Each test starts a chapter-1 fight, places or waits for monsters,
 * then steps the engine until a behaviour shows, and each wait has a step budget that the
 * Assert.True around it must not run out of. The first two tests also pick a skill first. Spawn
 * creates a monster from its data at an offset from the player, and Distance measures how far it
 * stands on the ground plane. Every test ends by asserting no engine exceptions were recorded, and
 * returns at once when Fresh.Enter(this) reports true.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AITests
    {
        /// <summary>A monster built from its data and AI config as a mission spawns one, tough enough to cross the blades that circle the player.</summary>
        private static PlayerCtrl Spawn(int monsterId, Vector3 offset)
        {
            return RoomDataManager.instance.CreateMonster(BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(monsterId), Fight.Player.transform.position + offset, Vector3.zero, 1000, false);
        }

        /// <summary>
        /// Height is dropped so only ground distance counts: a monster 3 units across, 2 up and 4
        /// ahead of the player is 5 away.
        /// </summary>
        private static float Distance(CharacterBaseCtrl monster)
        {
            Vector3 d = monster.transform.position - Fight.Player.transform.position;
            d.y = 0f;
            return d.magnitude;
        }

        [Fact]
        public void ASlimeWalksFromAfarUpToThePlayerAndSlamsItOnceWithinItsReach()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            PlayerCtrl slime = Spawn(1, new Vector3(0f, 0f, 12f));
            int health = Fight.Player.Health;
            float cast = -1f;

            Assert.True(EngineHost.RunUntil(() =>
            {
                // cast stays -1 until the first step on which skill 20000069 is in cooldown, then
                // holds the slime's distance at that step, so the range check below tests where
                // the slam was cast.
                cast = slime.SkillComponent.InSkillCD("20000069") ? Distance(slime) : -1f;
                return cast >= 0f;
            }, 600));
            Assert.InRange(cast, 0.5f, 1.5f);
            Assert.True(EngineHost.RunUntil(() => Fight.Player.Health < health, 60));
            // One slam removes Attack minus Defense, truncated to an int: Attack 30.7 against
            // Defense 10 costs 20 health.
            Assert.Equal(health - (int)(slime.Attack - Fight.Player.Defense), Fight.Player.Health);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void AnArcherFarFromThePlayerFollowsItAndOneWithLittleHealthLeftRunsAway()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Fight.ChooseSkill(Fight.UI.SkillPanel2);
            PlayerCtrl follower = Spawn(2, new Vector3(0f, 0f, 14f));
            PlayerCtrl runner = Spawn(2, new Vector3(0f, 0f, -6f));
            // 760 damage credited to the player leaves this archer with little health, while the
            // other archer keeps its full health.
            runner.OnDamage(760, Fight.Player.OwnerID);

            Assert.True(EngineHost.RunUntil(() => Distance(runner) >= 10f, 300));
            // The follower started 14 away, so under 12 means it moved toward the player.
            Assert.True(Distance(follower) < 12f);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void TheBossGolemOfOneTwoJumpsOnScreenOntoAStillPlayerAndSlamsIt()
        {
            if (Fresh.Enter(this))
            {
                return;
            }
            Fight.Start(1);
            Vector3 view = Camera.main.transform.position;
            Assert.True(Fight.PlayUntil(() => Fight.Mission.CurSubMission is SubMission_Boss && Fight.Enemies().Exists(e => e.characterType == CharacterType.Boss), 20000));
            Assert.Equal(2, Fight.Mission.LevelId);
            // The camera must stay within half a unit of where it stood at the start while the
            // fight reaches the boss.
            Assert.InRange(Vector3.Distance(view, Camera.main.transform.position), 0f, 0.5f);
            CharacterBaseCtrl golem = Fight.Enemies().Find(e => e.characterType == CharacterType.Boss);
            int health = Fight.Player.Health;

            Assert.True(EngineHost.RunUntil(() => Fight.Player.Health < health, 600));
            Assert.True(golem.SkillComponent.InSkillCD("20000002"));
            // The hit must come with skill 20000002 in cooldown and the golem within 1.5 of the
            // player.
            Assert.InRange(Distance(golem), 0f, 1.5f);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
