/*
 * Checks what cards do once taken: each test builds players through MakePlayer, hands them cards
 * by number with Host.Take or triggers a block directly, then reads back gun and stat values,
 * hands and the card bar. Reroll tests compare hands slot by slot through ChangedSlots. Tests that
 * swap CardChoice.instance.cards put the old pool back in a finally block, because the same
 * instance is read by every later test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the cards do in play: pickups, rerolls, block powers and the draw of block cards.
    /// </summary>
    public class EffectTests : GameTest
    {
        /// <summary>
        /// Counts the indices where the card differs, walking only the length of before, so after
        /// must be at least as long; for example [A, B, C] against [A, X, C] gives 1.
        /// </summary>
        private static int ChangedSlots(List<CardInfo> before, List<CardInfo> after)
        {
            return before.Where((card, slot) => after[slot] != card).Count();
        }

        /// <summary>
        /// Blocks at the player's own position, so the test needs no input or aim.
        /// </summary>
        private static void Block(Player player)
        {
            player.GetComponent<Block>().DoBlockAtPosition(player.transform.position);
        }

        [Fact]
        public void PickupAppliesEachSpecialEffectAndKeepsOneTracker()
        {
            var player = MakePlayer(0);
            var gun = player.data.weaponHandler.gun;
            var stats = player.data.stats;

            Host.Take(player, Host.FindCard(35));
            Assert.Equal((1.35f, 0.8f, 1.15f), (stats.health, stats.movementSpeed, gun.damage));
            Host.Take(player, Host.FindCard(1));
            Assert.Equal(2, gun.reflects);
            Host.Take(player, Host.FindCard(34));
            Assert.True(gun.ignoreWalls);
            Assert.Equal(6f, gun.destroyBulletAfter);
            Host.Take(player, Host.FindCard(42));
            Assert.Equal(1.35f, stats.jump, 4);
            // The true argument also searches inactive children, and the type is matched by name;
            // Single fails on zero trackers or on one per block card.
            Assert.Single(player.gameObject.GetComponentsInChildren<Component>(true), component => component.GetType().Name == "BlockPowerTracker");
        }

        [Fact]
        public void ScaledIntsAreRoundedAndAddedIntsStayAtLeastZero()
        {
            var player = MakePlayer(0);
            var gun = player.data.weaponHandler.gun;
            // Starting below zero shows the clamp: card 1 adds 2 reflects, and -5 + 2 = -3 ends as
            // 0.
            gun.reflects = -5;
            Host.Take(player, Host.FindCard(1));
            Assert.Equal(0, gun.reflects);
            Host.Take(player, Host.FindCard(46));
            Assert.Equal(3, gun.gunAmmo.maxAmmo);
        }

        [Fact]
        public void RerollReplacesTheNamedPlayersCardsAndRebuildsTheBar()
        {
            var source = MakePlayer(0, 0f, 1, 2);
            var other = MakePlayer(1, 0f, 3, 4, 5);
            // The dead player and the empty-handed player sit on the other team and must come
            // through the reroll untouched.
            var dead = MakePlayer(1, 0f, 6);
            var empty = MakePlayer(1);
            dead.data.dead = true;
            var otherBefore = other.data.currentCards.ToList();

            Host.Take(source, Host.FindCard(190));

            // The taker keeps its own cards, with the reroll card appended at the end.
            Assert.Equal(new[] { 1, 2, 190 }.Select(Host.FindCard), source.data.currentCards);
            Assert.Equal(3, ChangedSlots(otherBefore, other.data.currentCards));
            Assert.All(other.data.currentCards, card => Assert.Contains(card, CardChoice.instance.cards));
            Assert.Equal(new[] { Host.FindCard(6) }, dead.data.currentCards);
            Assert.Empty(empty.data.currentCards);
            // Only the rerolled player has its card stats applied again, once.
            Assert.Equal((0, 1), (source.GetComponent<ApplyCardStats>().timesApplied, other.GetComponent<ApplyCardStats>().timesApplied));
            // Builds the expected bar tail, with source cards under 0 and both other-team players
            // under 1; the empty player adds nothing.
            var bar = source.data.currentCards.Select(card => (0, card)).Concat(other.data.currentCards.Select(card => (1, card))).Append((1, Host.FindCard(6))).ToList();
            // Only the tail is compared, since earlier tests leave their own entries on the shared
            // bar.
            Assert.Equal(bar, CardBarHandler.instance.bar.Skip(CardBarHandler.instance.bar.Count - bar.Count));
        }

        [Theory]
        [InlineData(183, 4, 5)]
        [InlineData(188, 4, 2)]
        [InlineData(188, 0, 1)]
        [InlineData(185, 5, 3)]
        [InlineData(182, 0, 1)]
        public void RerollCountIsAllAFixedCountOrARoundedFractionOfTheHand(int card, int held, int replaced)
        {
            var player = MakePlayer(0, 0f, Enumerable.Range(1, held).ToArray());
            var other = MakePlayer(1, 0f, 7);
            // The expected hand already includes the taken card, so it counts toward the replaced
            // slots; with card 183 and 4 held, 5 changed slots is the whole hand.
            var hand = player.data.currentCards.Append(Host.FindCard(card)).ToList();

            Host.Take(player, Host.FindCard(card));

            Assert.Equal(replaced, ChangedSlots(hand, player.data.currentCards));
            // The other player's hand is unchanged, so these cards reroll only the taker's hand.
            Assert.Equal(new[] { Host.FindCard(7) }, other.data.currentCards);
        }

        [Fact]
        public void RerollWithAnEmptyPoolChangesNothing()
        {
            var player = MakePlayer(0, 0f, 1, 2);
            var card = Host.FindCard(184);
            var pool = CardChoice.instance.cards;
            // A marker entry that must still be last afterwards, which shows the bar was not
            // rebuilt.
            CardBarHandler.instance.bar.Add((5, card));
            CardChoice.instance.cards = Array.Empty<CardInfo>();
            try
            {
                Host.Take(player, card);
            }
            finally
            {
                CardChoice.instance.cards = pool;
            }

            Assert.Equal(new[] { 1, 2, 184 }.Select(Host.FindCard), player.data.currentCards);
            Assert.Equal(new[] { (5, card) }, CardBarHandler.instance.bar.Skip(CardBarHandler.instance.bar.Count - 1));
        }

        [Fact]
        public void BlockRunsTheHeldBlockPowers()
        {
            var player = MakePlayer(0);
            // Positions are x offsets from the blocker at 0, so the enemy at 2 is hit, the
            // teammate at 1 is passed over for being on the same team, and the enemy at 10 is out
            // of reach.
            var enemy = MakePlayer(1, 2f);
            var teammate = MakePlayer(0, 1f);
            var farEnemy = MakePlayer(1, 10f);
            foreach (var number in new[] { 147, 140, 151, 133 })
            {
                Host.Take(player, Host.FindCard(number));
            }

            var gun = player.data.weaponHandler.gun;
            // Emptying the magazine makes the refill to 3 visible.
            gun.gunAmmo.currentAmmo = 0;
            Block(player);

            Assert.Equal(3, gun.gunAmmo.currentAmmo);
            Assert.Equal(0.97f, gun.reloadTime, 4);
            Assert.Equal(114f, player.data.healthHandler.health);
            Assert.Equal((18f, 4f), (player.data.playerVel.velocity.x, player.data.playerVel.velocity.y));
            Assert.Equal(88f, enemy.data.healthHandler.health, 3);
            Assert.Equal((20f, 0f), (enemy.data.playerVel.velocity.x, enemy.data.playerVel.velocity.y));
            Assert.Equal((100f, 0f), (teammate.data.healthHandler.health, teammate.data.playerVel.velocity.x));
            Assert.Equal(100f, farEnemy.data.healthHandler.health);
        }

        [Fact]
        public void BlockPowersRaiseStatsToAFloorAndNeverLowerThem()
        {
            var strong = MakePlayer(0);
            var plain = MakePlayer(0);
            var strongGun = strong.data.weaponHandler.gun;
            strongGun.reflects = 10;
            strongGun.projectileSpeed = 3f;
            strong.data.stats.gravity = 0.3f;
            // A block with no cards changes nothing: reflects stay 0 and gravity stays 1.
            Block(plain);
            Assert.Equal((0, 1f), (plain.data.weaponHandler.gun.reflects, plain.data.stats.gravity));

            foreach (var player in new[] { strong, plain })
            {
                Host.Take(player, Host.FindCard(137));
                Host.Take(player, Host.FindCard(155));
                // Blocking twice checks that a repeat block leaves the floor values asserted
                // below.
                Block(player);
                Block(player);
            }

            // The strong player was already past every floor and keeps its values; for gravity the
            // effect lowers the value, so 0.3 stays below 0.86.
            Assert.Equal((10, 3f, 0.3f), (strongGun.reflects, strongGun.projectileSpeed, strong.data.stats.gravity));
            Assert.Equal(2, plain.data.weaponHandler.gun.reflects);
            Assert.Equal(1.12f, plain.data.weaponHandler.gun.projectileSpeed, 4);
            Assert.Equal(0.86f, plain.data.stats.gravity, 4);
            Assert.Equal(1.13f, plain.data.stats.movementSpeed, 4);
        }

        [Fact]
        public void DrawsRarelyKeepABlockCard()
        {
            // A thousand draws keep the bounds below loose enough for random variation.
            var numbers = Enumerable.Range(0, 1000)
                .Select(_ => Host.Number(CardChoice.instance.GetRanomCard().GetComponent<CardInfo>()))
                .ToList();

            // Cards numbered 131 to 180 are the block cards here; at most 5 of 1000 draws may be
            // one of them.
            Assert.InRange(numbers.Count(number => number >= 131 && number <= 180), 0, 5);
            Assert.InRange(numbers.Count(number => number == 0), 1, 100);
            Assert.InRange(numbers.Count(number => number > 180), 50, 300);
        }

        [Fact]
        public void DrawsFromOnlyBlockCardsKeepABlockCardAfterFortyTries()
        {
            var pool = CardChoice.instance.cards;
            var blockCards = new[] { Host.FindCard(131), Host.FindCard(132) };
            // With a pool of block cards alone, every draw must still return one of them instead
            // of failing.
            CardChoice.instance.cards = blockCards;
            try
            {
                Assert.All(Enumerable.Range(0, 100), _ => Assert.Contains(CardChoice.instance.GetRanomCard().GetComponent<CardInfo>(), blockCards));
            }
            finally
            {
                CardChoice.instance.cards = pool;
            }
        }
    }
}
