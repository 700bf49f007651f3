/*
 * Builds a game with three plain cards and two players on opposite teams, loads the plug-in and
 * steps its Start coroutine to the end. It then gives player one each card whose number is on the
 * command line and prints the card's rows and the player's stats. Next, player one blocks with an
 * empty magazine. Finally, 1000 draws from the pool are counted by card number and the card bar is
 * printed.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays the jobs of the mod: loads it, gives player one the cards named on the command line,
    /// blocks once, draws 1000 cards and shows the card bar.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // This must come first: CardChoice.instance and CardBarHandler.instance are set only
            // in those components' Awake, which AddComponent runs.
            Host.SetUpGame();
            Host.LoadGameCards("Quick Shot", "Steady Aim", "Thick Skin");
            var one = Host.MakePlayer(0, 0, new Vector3(0f, 0f, 0f));
            var two = Host.MakePlayer(1, 1, new Vector3(2f, 0f, 0f));

            // With int.MaxValue as the cap, stepping ends only when the coroutine does. The count
            // is the number of yields, because the final MoveNext that returns false is not
            // counted.
            var frames = Host.RunFrames(Host.Start(Host.AddPlugin()), int.MaxValue);
            Console.WriteLine($"Plug-in started after {frames} frames of waiting; the pool holds {CardChoice.instance.cards.Length} cards.");

            foreach (var arg in args)
            {
                // FindCard pads to three digits, so "5" and "005" both find "#005". Text that does
                // not parse gives null without a lookup.
                var card = int.TryParse(arg, out var number) ? Host.FindCard(number) : null;
                if (card == null)
                {
                    Console.WriteLine($"No card numbered {arg}: skipped.");
                    continue;
                }

                // Take adds the card to currentCards before OnAddCard runs, so the card is already
                // among the player's cards while its effect is applied.
                Host.Take(one, card);
                Console.WriteLine();
                Console.WriteLine($"Player one takes {card.cardName}: {card.cardDescription}");
                foreach (var row in card.cardStats)
                {
                    Console.WriteLine($"  {row.stat}: {row.amount}");
                }

                PrintStats(one);
            }

            Console.WriteLine();
            Console.WriteLine("Player one, its magazine empty, blocks.");
            // DoBlockAtPosition has no body of its own, so any change printed after it comes from
            // the plug-in's patch on that method.
            one.data.weaponHandler.gun.gunAmmo.currentAmmo = 0;
            one.GetComponent<Block>().DoBlockAtPosition(one.transform.position);
            PrintStats(one);
            Console.WriteLine($"Health: player one {one.data.healthHandler.health:0.##}, player two {two.data.healthHandler.health:0.##}");

            // The three game cards have no '#', so Number gives them 0 and they are never counted.
            // With an even draw over 213 cards, about 1000 × 50 / 213 ≈ 235 would fall in 131 to
            // 180.
            var blockCards = Enumerable.Range(0, 1000)
                .Select(_ => Host.Number(CardChoice.instance.GetRanomCard().GetComponent<CardInfo>()))
                .Count(number => number >= 131 && number <= 180);
            Console.WriteLine();
            Console.WriteLine($"1000 draws gave {blockCards} cards numbered 131 to 180.");

            Console.WriteLine("Card bar:");
            foreach (var (teamId, card) in CardBarHandler.instance.bar)
            {
                Console.WriteLine($"  team {teamId}: {card.cardName}");
            }
        }

        /// <summary>
        /// Multipliers start at 1, so a value of 1 means unchanged. The "0.###" format prints 1.25
        /// as 1.25 and 1 as 1.
        /// </summary>
        private static void PrintStats(Player player)
        {
            var gun = player.data.weaponHandler.gun;
            var stats = player.data.stats;
            Console.WriteLine($"  gun: damage {gun.damage:0.###}, attack speed {gun.attackSpeed:0.###}, reload {gun.reloadTime:0.###}, "
                + $"projectile speed {gun.projectileSpeed:0.###}, size {gun.projectileSize:0.###}, projectiles {gun.numberOfProjectiles}, "
                + $"reflects {gun.reflects}, portals {gun.bulletPortal}, ignores walls {gun.ignoreWalls}, "
                + $"explodes {gun.explodeNearEnemyRange:0.###}/{gun.explodeNearEnemyDamage:0.###}, bullets last {gun.destroyBulletAfter:0.###}");
            Console.WriteLine($"  ammo {gun.gunAmmo.currentAmmo}/{gun.gunAmmo.maxAmmo}; stats: move {stats.movementSpeed:0.###}, "
                + $"health {stats.health:0.###}, gravity {stats.gravity:0.###}, jump {stats.jump:0.###}; "
                + $"block cooldown {player.GetComponent<Block>().cdMultiplier:0.###}; velocity {player.data.playerVel.velocity.x:0.##},{player.data.playerVel.velocity.y:0.##}");
        }
    }
}
