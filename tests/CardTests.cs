/*
 * Checks the pool after the plug-in has loaded: that it waited before registering, that it added
 * 210 numbered cards after the game's three, and that each card got the text, rarity, theme, art
 * copy, setup and stat rows its number calls for. The first test also restarts Start to check that
 * a second run registers nothing. The other tests only read the loaded state and the pool.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using HarmonyLib;
using RoundsCardRerollMod;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Loading the plug-in, and the 210 cards it builds: their text, art and setup.
    /// </summary>
    public class CardTests : GameTest
    {
        /// <summary>
        /// 213 pool cards less the 210 registered leaves three, the plain game cards at the front.
        /// The rest are the plug-in's cards in registration order.
        /// </summary>
        private static CardInfo[] Built => CardChoice.instance.cards.Skip(3).ToArray();

        [Fact]
        public void LoadWaitsForTemplatesThenRegistersEveryCardOnce()
        {
            // Registration must wait for the art templates. The log shows two "Waiting" lines and
            // no "Registered" line until they are ready.
            Assert.Equal(600, Loaded.FramesWaited);
            Assert.Equal(2, Regex.Matches(Loaded.LogWhileWaiting, "Waiting for card templates\\.\\.\\.").Count);
            Assert.DoesNotContain("Registered", Loaded.LogWhileWaiting);
            Assert.Contains("Card visual templates initialized.", Loaded.LogOnceReady);
            Assert.Contains("Registered 210 custom cards.", Loaded.LogOnceReady);
            Assert.Equal(213, CardChoice.instance.cards.Length);
            var patched = Harmony.GetAllPatchedMethods().Select(method => method.Name).ToList();
            Assert.Contains("DoBlockAtPosition", patched);
            Assert.Contains("GetRanomCard", patched);

            // Running Start again for up to 10 frames must neither log registration nor grow the
            // pool, so cards are never added twice.
            var again = Loaded.Logged(() => Host.RunFrames(Host.Start(Loaded.Plugin), 10));
            Assert.DoesNotContain("Registered", again);
            Assert.Equal(213, CardChoice.instance.cards.Length);
        }

        [Fact]
        public void EachCardShowsItsGeneratedText()
        {
            // Suffixes run #001 to #210 in pool order, so card n sits at pool index n + 2.
            Assert.Equal(Enumerable.Range(1, 210).Select(n => $"#{n:000}"), Built.Select(card => card.cardName.Substring(card.cardName.Length - 4)));
            var first = Host.FindCard(1);
            Assert.Equal("Turbo Banana #001", first.cardName);
            Assert.Equal("Curse: Ricochet bullets that bounce around the arena.", first.cardDescription);
            Assert.Equal(CardInfo.Rarity.Common, first.rarity);
            Assert.Equal(CardThemeColor.CardThemeColorType.EvilPurple, first.colorTheme);
            Assert.Equal("Extra", first.cardStats.Last().stat);
            Assert.Equal("RicochetEngine", first.cardStats.Last().amount);
            Assert.Equal("Guard Loop #131", Host.FindCard(131).cardName);
            Assert.Equal("Reroll Node #181", Host.FindCard(181).cardName);
        }

        [Fact]
        public void EachCardGetsItsOwnTintedLabelledCopyOfTheArt()
        {
            var template = CardChoice.instance.cards[0].cardArt;
            var card = Host.FindCard(135);
            var texts = card.cardArt.GetComponentsInChildren<Text>(true);
            // Worked values: HSVToRGB(0.35, 0.35, 1) falls in sector 2.1, case 2, giving (0.65, 1,
            // 0.685). Lerp from white by 0.25 gives r 0.9125 and b 0.92125.
            var tint = Color.Lerp(new Color(1f, 1f, 1f), Color.HSVToRGB(0.35f, 0.35f, 1f), 0.25f);

            Assert.Equal("EvlevelArt_135", card.cardArt.name);
            Assert.NotSame(Host.FindCard(136).cardArt, card.cardArt);
            // The copy's first label is renamed and tinted, while the second keeps the game card's
            // name.
            Assert.Equal(new[] { "N-135", "Quick Shot" }, texts.Select(text => text.text));
            Assert.Equal(tint.r, texts[0].color.r, 4);
            Assert.Equal(tint.b, texts[0].color.b, 4);
            Assert.Same(CardChoice.instance.cards[0].cardBase, card.cardBase);
            // The template keeps its null first label and its white colour, so labelling and
            // tinting touched only the copy. Instantiate clones each component separately.
            Assert.Equal(new[] { null, "Quick Shot" }, template.GetComponentsInChildren<Text>(true).Select(text => text.text));
            Assert.Equal(1f, template.GetComponent<Text>().color.b);

            Assert.Equal("EvlevelArtFallback007", Loaded.EarlyArt.name);
            // The fallback art holds nothing but its own Transform.
            Assert.Single(Loaded.EarlyArt.GetComponentsInChildren<Component>(true));
        }

        [Fact]
        public void SetupScalesTheCardsOwnComponentsByItsUsedMultipliers()
        {
            var card = Host.FindCard(5);
            Assert.True(card.allowMultiple);
            Assert.Equal(new[] { "Projectile Speed", "+25%" }, new[] { card.cardStats[0].stat, card.cardStats[0].amount });
            // The setup scales the card's own Gun, so projectileSpeed reads 1.25, and (1.25 − 1) ×
            // 100 gives the "+25%" row.
            Assert.Equal(1.25f, card.GetComponent<Gun>().projectileSpeed, 4);
        }

        [Fact]
        public void RarityThemeAndKindFollowTheNumberRange()
        {
            foreach (var card in Built)
            {
                var number = Host.Number(card);
                var kind = card.cardDescription.Substring(0, card.cardDescription.IndexOf(':'));
                if (number > 180)
                {
                    Assert.Equal(("Reroll", CardInfo.Rarity.Rare, CardThemeColor.CardThemeColorType.FirepowerYellow), (kind, card.rarity, card.colorTheme));
                }
                else if (number > 130)
                {
                    Assert.Equal(("Block", CardInfo.Rarity.Rare, CardThemeColor.CardThemeColorType.DefensiveBlue), (kind, card.rarity, card.colorTheme));
                }
                else
                {
                    // Rarity cycles every five numbers. For example, card 7 gives 6 % 5 = 1,
                    // Common, and card 10 gives 9 % 5 = 4, Rare.
                    var rarity = new[] { CardInfo.Rarity.Common, CardInfo.Rarity.Common, CardInfo.Rarity.Uncommon, CardInfo.Rarity.Uncommon, CardInfo.Rarity.Rare }[(number - 1) % 5];
                    // Curses are always purple. Other cards are yellow when odd and blue when
                    // even, so card 1, a Curse, is EvilPurple.
                    var theme = kind == "Curse"
                        ? CardThemeColor.CardThemeColorType.EvilPurple
                        : (number % 2 == 1 ? CardThemeColor.CardThemeColorType.FirepowerYellow : CardThemeColor.CardThemeColorType.DefensiveBlue);
                    Assert.Contains(kind, new[] { "Perk", "Curse" });
                    Assert.Equal((rarity, theme), (card.rarity, card.colorTheme));
                }
            }
        }

        /// <summary>
        /// A stat's row shows when its multiplier, seen on the card's own components, is 6% or more
        /// away from 1; an int field a used multiplier scales is kept at least 1.
        /// </summary>
        [Fact]
        public void StatRowsShowEachUsedChangeOfSixPercentOrMore()
        {
            foreach (var card in Built)
            {
                var gun = card.GetComponent<Gun>();
                var stats = card.GetComponent<CharacterStatModifiers>();
                var multipliers = new[]
                {
                    ("Damage", gun.damage), ("Attack Speed", gun.attackSpeed), ("Reload", gun.reloadTime),
                    ("Projectile Speed", gun.projectileSpeed), ("Health", stats.health), ("Move Speed", stats.movementSpeed),
                    ("Gravity", stats.gravity), ("Block Cooldown", card.GetComponent<Block>().cdMultiplier)
                };
                foreach (var (label, multiplier) in multipliers)
                {
                    var row = card.cardStats.SingleOrDefault(stat => stat.stat == label);
                    // A change under 6% gets no row: 1.05 shows nothing, while 0.94 shows "-6%".
                    if (Math.Abs(multiplier - 1f) < 0.06f)
                    {
                        Assert.Null(row);
                        continue;
                    }

                    // Math.Round rounds halves to even, so 0.875 gives −12.5, which rounds to −12
                    // and shows as "-12%", not positive, SimpleAmount.lower.
                    var percent = (int)Math.Round((multiplier - 1f) * 100f);
                    Assert.Equal((percent >= 0 ? "+" : "-") + Math.Abs(percent) + "%", row.amount);
                    Assert.Equal(percent >= 0, row.positive);
                    Assert.Equal(percent >= 0 ? CardInfoStat.SimpleAmount.Some : CardInfoStat.SimpleAmount.lower, row.simepleAmount);
                }

                if (card.cardStats.Any(stat => stat.stat == "Ammo"))
                {
                    // Gun.ammo starts at 0, and scaling 0 by any multiplier leaves 0. So a card
                    // with an Ammo row must read exactly 1, the floor.
                    Assert.Equal(1, gun.ammo);
                }
            }
        }

        [Fact]
        public void OnlyCardsWithASpecialEffectEndWithAnExtraRow()
        {
            foreach (var card in Built)
            {
                var extras = card.cardStats.Where(stat => stat.stat == "Extra").ToList();
                // Cards described as a balanced modifier set have no special effect and so no
                // Extra row.
                if (card.cardDescription.EndsWith("Balanced modifier set."))
                {
                    Assert.Empty(extras);
                    continue;
                }

                // Every other card has exactly one Extra row, placed last. Its amount is one
                // capitalised word of letters, such as card 1's "RicochetEngine".
                Assert.Same(card.cardStats.Last(), Assert.Single(extras));
                Assert.Matches("^[A-Z][A-Za-z]+$", extras[0].amount);
                Assert.True(extras[0].positive);
            }
        }
    }
}
