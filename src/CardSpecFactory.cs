/*
 * Turns a card number into the full description of a generated card: stat multipliers, which stats
 * apply, a special mode, name, text, rarity and colour theme. Create seeds one System.Random from
 * the index and takes every random value from it in a fixed order, so a given index gets the same
 * draws and the same spec each time. Numbers 131 to 180 become block cards and 181 upward become
 * reroll cards, each with its own name lists, special pool and stat picks. Lower numbers become
 * regular perk or curse cards. The result is a plain CardSpec.
 */
using System;
using System.Linq;
using UnityEngine;

namespace RoundsCardRerollMod
{
    /// <summary>
    /// Data record returned by CardSpecFactory.Create. Create sets all nine multipliers on every
    /// card, and separately marks a subset of the stats through the Use flags.
    /// </summary>
    internal sealed class CardSpec
    {
        public string Title;
        public string Description;
        public CardInfo.Rarity Rarity;
        public CardThemeColor.CardThemeColorType Theme;

        public SpecialMode Special;

        /// <summary>
        /// Create fills these through Roll, so each ends up rounded to two decimals within 0.65 to
        /// 1.65. The 1f defaults only hold for a CardSpec built without setting them.
        /// </summary>
        public float DamageMult = 1f;
        public float AttackSpeedMult = 1f;
        public float ReloadTimeMult = 1f;
        public float ProjectileSpeedMult = 1f;
        public float AmmoMult = 1f;
        public float HealthMult = 1f;
        public float MoveSpeedMult = 1f;
        public float GravityMult = 1f;
        public float BlockCooldownMult = 1f;

        /// <summary>
        /// These follow the positions of the useFlags array in Create: 0 damage, 1 attack speed, 2
        /// reload, 3 projectile speed, 4 ammo, 5 health, 6 move speed, 7 gravity, 8 block cooldown.
        /// </summary>
        public bool UseDamage;
        public bool UseAttackSpeed;
        public bool UseReload;
        public bool UseProjectileSpeed;
        public bool UseAmmo;
        public bool UseHealth;
        public bool UseMoveSpeed;
        public bool UseGravity;
        public bool UseBlockCooldown;
    }

    /// <summary>
    /// Create indexes the word lists and pools below by card number, so changing the length or
    /// order of any array changes the names or specials of existing numbers.
    /// </summary>
    internal static class CardSpecFactory
    {
        /// <summary>
        /// A regular name pairs prefix (index - 1) % 20 with suffix ((index - 1) / 20) % 20.
        /// Numbers 1 to 20 all share Banana, and index 21 moves on to Turbo Anvil.
        /// </summary>
        private static readonly string[] Prefixes =
        {
            "Turbo", "Cursed", "Lucky", "Greedy", "Bouncy", "Sneaky", "Wild", "Spicy", "Ancient", "Chaotic",
            "Sticky", "Shiny", "Fragile", "Heavy", "Elastic", "Rocket", "Noisy", "Sleepy", "Wizard", "Glitch"
        };

        private static readonly string[] Suffixes =
        {
            "Banana", "Anvil", "Peashooter", "Boomstick", "Sandwich", "Laser", "Socks", "Meteor", "Toaster", "Mushroom",
            "Trombone", "Cannon", "Pogo", "Pillow", "Blaster", "Pickle", "Comet", "Meme", "Duck", "Wrench"
        };

        /// <summary>
        /// Block names use the same scheme with ten entries per list. For index 131 (i = 130), 130
        /// % 10 = 0 gives Guard and 13 % 10 = 3 gives Loop.
        /// </summary>
        private static readonly string[] BlockPrefixes =
        {
            "Guard", "Ward", "Anchor", "Echo", "Bastion", "Mirror", "Pulse", "Barrier", "Vault", "Phase"
        };

        private static readonly string[] BlockSuffixes =
        {
            "Core", "Shell", "Wall", "Loop", "Screen", "Field", "Node", "Burst", "Aegis", "Brake"
        };

        /// <summary>
        /// Reroll names use the same scheme as block names: 181 (i = 180) becomes Reroll Node.
        /// </summary>
        private static readonly string[] RerollPrefixes =
        {
            "Reroll", "Shuffle", "Chaos", "Draft", "Deck", "Meta", "Spin", "Swap", "Remix", "Reset"
        };

        private static readonly string[] RerollSuffixes =
        {
            "Protocol", "Engine", "Signal", "Pulse", "Matrix", "Storm", "Drive", "Circuit", "Node", "Burst"
        };

        /// <summary>
        /// The pool holds sixty-five entries, five of them None. A regular card therefore gets no
        /// special one time in thirteen, and any other given mode one time in sixty-five. Repeating
        /// an entry raises its weight.
        /// </summary>
        private static readonly SpecialMode[] SpecialPool =
        {
            SpecialMode.None, SpecialMode.None, SpecialMode.None, SpecialMode.None, SpecialMode.None,
            SpecialMode.CoinFlip, SpecialMode.TinyBullets, SpecialMode.BigBullets, SpecialMode.HyperJump, SpecialMode.HeavyBoots,
            SpecialMode.StatLottery, SpecialMode.GravityFlip, SpecialMode.GlassOverdrive, SpecialMode.TankMode, SpecialMode.ChaosGift,
            SpecialMode.VampBurst, SpecialMode.MomentumRush, SpecialMode.AmmoForge, SpecialMode.PhaseStep, SpecialMode.Reversal,
            SpecialMode.RicochetDance, SpecialMode.BerserkerCore, SpecialMode.SniperStance, SpecialMode.CloseQuarters, SpecialMode.BlinkStep,
            SpecialMode.Overclock, SpecialMode.FrostCore, SpecialMode.InfernalTrade, SpecialMode.AeroGlass, SpecialMode.AnchorHeart,
            SpecialMode.DiceAmmo, SpecialMode.TwinPulse, SpecialMode.LastStand, SpecialMode.FeatherFall, SpecialMode.IronSkin,
            SpecialMode.BloodTax, SpecialMode.TurboBlock, SpecialMode.StaticCharge, SpecialMode.LongGame, SpecialMode.WildMagic,
            SpecialMode.QuantumFlux, SpecialMode.ProbabilityStorm, SpecialMode.RealityWarp, SpecialMode.LuckyDraw, SpecialMode.ChaoticMerge,
            SpecialMode.OverdriveLottery, SpecialMode.QuantumTangle, SpecialMode.VortexSwap, SpecialMode.InfinityStone, SpecialMode.PrimalChaosShift,
            SpecialMode.RocketFuse, SpecialMode.BlastCore, SpecialMode.WallPiercer, SpecialMode.GhostRounds, SpecialMode.RicochetEngine,
            SpecialMode.PinballShells, SpecialMode.PortalShot, SpecialMode.BunkerBuster, SpecialMode.ScatterMissiles, SpecialMode.PhaseRocket,
            SpecialMode.DrillRounds, SpecialMode.SiegePayload, SpecialMode.ShrapnelBurst, SpecialMode.MeteorShells, SpecialMode.EchoWarp
        };

        /// <summary>
        /// Twenty entries cover fifteen modes. AegisField, ShockRing, MirrorShell, GhostScreen and
        /// PhaseBattery appear twice, so each has 2 chances in 20, against 1 in 20 for the rest.
        /// The pool contains no None, so every block card gets a block special.
        /// </summary>
        private static readonly SpecialMode[] BlockSpecialPool =
        {
            SpecialMode.AegisField, SpecialMode.ShockRing, SpecialMode.ReloadCache, SpecialMode.MedicPulse,
            SpecialMode.WarpStepBlock, SpecialMode.GravityBubble, SpecialMode.MirrorShell, SpecialMode.GhostScreen,
            SpecialMode.SiegeReserve, SpecialMode.ShrapnelGuard, SpecialMode.OverhealDrive, SpecialMode.NovaBrake,
            SpecialMode.ForceWall, SpecialMode.RicochetWard, SpecialMode.PhaseBattery,
            SpecialMode.AegisField, SpecialMode.ShockRing, SpecialMode.MirrorShell, SpecialMode.GhostScreen,
            SpecialMode.PhaseBattery
        };

        /// <summary>
        /// Reroll specials are not drawn at random; they are taken in turn by (index - 181) % 10.
        /// For example, 181 gets RerollSomeAllPlayers, 190 gets RerollAllOthers, and 191 starts the
        /// cycle again.
        /// </summary>
        private static readonly SpecialMode[] RerollSpecialPool =
        {
            SpecialMode.RerollSomeAllPlayers,
            SpecialMode.RerollSomeOwnCards,
            SpecialMode.RerollAllOwnCards,
            SpecialMode.RerollAllPlayersCards,
            SpecialMode.RerollHalfOwnCards,
            SpecialMode.RerollHalfAllPlayers,
            SpecialMode.RerollOneEachPlayer,
            SpecialMode.RerollTwoOwnCards,
            SpecialMode.RerollTwoEachPlayer,
            SpecialMode.RerollAllOthers
        };

        /// <summary>
        /// The order of rng calls is part of the result, because every later value depends on how
        /// many draws came before it. Adding, removing or reordering a draw changes the stats of
        /// every card. Names, reroll specials and the rarity cycle come from the index alone and
        /// use no draws.
        /// </summary>
        public static CardSpec Create(int index)
        {
            // Zero-based position used by the name tables, the rarity cycle and the theme parity.
            var i = index - 1;
            // For example, index 1 seeds 9187 + 7919 = 17106.
            var rng = new System.Random(9187 + index * 7919);

            // Both ranges are inclusive. CardAvailabilityGate.IsUltraRareIndex tests the same 131
            // to 180 range.
            var isBlock = index >= 131 && index <= 180;
            var isReroll = index >= 181;

            // This is drawn for every card, and reroll cards use the 0.38 rate. The flag then
            // steers each Roll below except block cooldown. Block and reroll cards show their own
            // kind label and theme whatever this flag is.
            var isCurse = rng.NextDouble() < (isBlock ? 0.22 : 0.38);

            // Block cards roll in narrower ranges near 1, while other cards roll in wider ones.
            // Each Roll takes two draws, so these nine lines take eighteen.
            var damageMult = Roll(rng, isCurse, isBlock ? 0.88f : 0.72f, isBlock ? 1.24f : 1.58f);
            var attackSpeedMult = Roll(rng, isCurse, isBlock ? 0.9f : 0.70f, isBlock ? 1.20f : 1.55f);
            var reloadTimeMult = Roll(rng, isCurse, isBlock ? 0.82f : 0.68f, isBlock ? 1.16f : 1.55f);
            var projectileSpeedMult = Roll(rng, isCurse, isBlock ? 0.88f : 0.72f, isBlock ? 1.22f : 1.58f);
            var ammoMult = Roll(rng, isCurse, isBlock ? 0.92f : 0.70f, isBlock ? 1.22f : 1.60f);
            var healthMult = Roll(rng, isCurse, isBlock ? 0.94f : 0.70f, isBlock ? 1.30f : 1.60f);
            var moveSpeedMult = Roll(rng, isCurse, isBlock ? 0.92f : 0.72f, isBlock ? 1.24f : 1.55f);
            var gravityMult = Roll(rng, isCurse, isBlock ? 0.82f : 0.72f, isBlock ? 1.18f : 1.45f);
            // This call passes false for the curse flag, so it always takes Roll's non-curse
            // branch. For block cards the range 0.58 to 0.92 lies below 1. When the 65% draw lifts
            // the value it becomes exactly 1.0; otherwise a value under 0.65 is clamped up to
            // 0.65.
            var blockCooldownMult = Roll(rng, false, isBlock ? 0.58f : 0.70f, isBlock ? 0.92f : 1.55f);

            // Reroll cards take no draw here, so their next draw after the rolls is the count
            // test.
            var special = isReroll
                ? RerollSpecialPool[(index - 181) % RerollSpecialPool.Length]
                : (isBlock
                    ? BlockSpecialPool[rng.Next(BlockSpecialPool.Length)]
                    : SpecialPool[rng.Next(SpecialPool.Length)]);

            // With an 18% chance a regular card gets four or five stats, since Next(4, 6) excludes
            // 6; otherwise it gets two (70%) or three. For block and reroll cards the && stops
            // before the 0.18 draw, but the two-or-three draw still takes a value before the stat
            // picks.
            var count = !isBlock && !isReroll && rng.NextDouble() < 0.18
                ? rng.Next(4, 6)
                : (rng.NextDouble() < 0.7 ? 2 : 3);

            // Reroll cards always mark three stats chosen from all nine; regular cards mark count
            // stats.
            var useFlags = isReroll ? PickPrimaryStats(rng, 3) : (isBlock ? PickBlockStats(rng) : PickPrimaryStats(rng, count));

            var name = isReroll
                ? $"{RerollPrefixes[i % RerollPrefixes.Length]} {RerollSuffixes[(i / RerollPrefixes.Length) % RerollSuffixes.Length]}"
                : (isBlock
                    ? $"{BlockPrefixes[i % BlockPrefixes.Length]} {BlockSuffixes[(i / BlockPrefixes.Length) % BlockSuffixes.Length]}"
                    : $"{Prefixes[i % Prefixes.Length]} {Suffixes[(i / Prefixes.Length) % Suffixes.Length]}");

            // The three-digit number after '#' is what CardAvailabilityGate.TryGetGeneratedIndex
            // reads back from a card name. For example, index 7 (i = 6) gives "Wild Banana #007".
            var title = $"{name} #{index:000}";
            var kind = isReroll ? "Reroll" : (isBlock ? "Block" : (isCurse ? "Curse" : "Perk"));

            string desc;
            // Any mode without a case, including None, falls to the default text. The Description
            // then puts the kind in front, as in "Perk: Balanced modifier set."
            switch (special)
            {
                case SpecialMode.CoinFlip: desc = "Coinflip effect on pickup."; break;
                case SpecialMode.TinyBullets: desc = "Tiny bullets and handling boost."; break;
                case SpecialMode.BigBullets: desc = "Big bullets with heavy punch."; break;
                case SpecialMode.HyperJump: desc = "Low-gravity jump style."; break;
                case SpecialMode.HeavyBoots: desc = "Heavy gravity grounded style."; break;
                case SpecialMode.StatLottery: desc = "Random bonus and penalty every pickup."; break;
                case SpecialMode.GravityFlip: desc = "Randomly flips between moon and heavy gravity."; break;
                case SpecialMode.GlassOverdrive: desc = "Huge offense at a survivability cost."; break;
                case SpecialMode.TankMode: desc = "Tank burst: health up, speed down, damage up."; break;
                case SpecialMode.ChaosGift: desc = "Random jackpot or tax on pickup."; break;
                case SpecialMode.VampBurst: desc = "Steals bulk via hp boost plus ammo tax."; break;
                case SpecialMode.MomentumRush: desc = "Each pickup rolls speed-focused or power-focused mode."; break;
                case SpecialMode.AmmoForge: desc = "Converts reload rhythm into ammo pressure."; break;
                case SpecialMode.PhaseStep: desc = "Block phase boost: mobility and cooldown swing."; break;
                case SpecialMode.Reversal: desc = "Swaps one strong upside with one random downside."; break;
                case SpecialMode.RicochetDance: desc = "Fast rounds with agile rhythm and softer hits."; break;
                case SpecialMode.BerserkerCore: desc = "Aggro core: high output with fragile body."; break;
                case SpecialMode.SniperStance: desc = "Slow stance, long-range precision burst."; break;
                case SpecialMode.CloseQuarters: desc = "Close-fight damage and speed, weaker range."; break;
                case SpecialMode.BlinkStep: desc = "Quick mobility with lighter gravity and better block pace."; break;
                case SpecialMode.Overclock: desc = "Rapid fire engine, burns through magazine quality."; break;
                case SpecialMode.FrostCore: desc = "Tanky chill core with heavier movement."; break;
                case SpecialMode.InfernalTrade: desc = "Big damage bargain at a health cost."; break;
                case SpecialMode.AeroGlass: desc = "Aerial speed and velocity for glass builds."; break;
                case SpecialMode.AnchorHeart: desc = "Heavy anchor body with massive durability."; break;
                case SpecialMode.DiceAmmo: desc = "Ammo pool rerolls each pickup."; break;
                case SpecialMode.TwinPulse: desc = "Two random pulses buff your build."; break;
                case SpecialMode.LastStand: desc = "Risky low-health high-impact setup."; break;
                case SpecialMode.FeatherFall: desc = "Floaty movement with risky defense profile."; break;
                case SpecialMode.IronSkin: desc = "Durable shell with slower offense."; break;
                case SpecialMode.BloodTax: desc = "Power now, sustain later."; break;
                case SpecialMode.TurboBlock: desc = "Aggressive block cycle with tradeoff on gun rhythm."; break;
                case SpecialMode.StaticCharge: desc = "Charged shots with unstable timing."; break;
                case SpecialMode.LongGame: desc = "Economy setup for longer rounds."; break;
                case SpecialMode.WildMagic: desc = "Unpredictable triple-roll blessing or curse."; break;
                case SpecialMode.QuantumFlux: desc = "Randomly applies 2-4 chaotic stat shifts instantly."; break;
                case SpecialMode.ProbabilityStorm: desc = "50% chance each stat becomes extremely good or bad."; break;
                case SpecialMode.RealityWarp: desc = "Creates extreme stat opposites for high-risk gameplay."; break;
                case SpecialMode.LuckyDraw: desc = "70% excellent buffs, 30% severe penalties."; break;
                case SpecialMode.ChaoticMerge: desc = "Blends 3 different special effect combinations."; break;
                case SpecialMode.OverdriveLottery: desc = "Multiple random effect rolls stacked for chaos."; break;
                case SpecialMode.QuantumTangle: desc = "Links stats: one rises, another falls unpredictably."; break;
                case SpecialMode.VortexSwap: desc = "Randomly swaps your stat multipliers with each other."; break;
                case SpecialMode.InfinityStone: desc = "Alternates between amazing and terrible every action."; break;
                case SpecialMode.PrimalChaosShift: desc = "Pure random extreme shifts with wild combinations."; break;
                case SpecialMode.RocketFuse: desc = "Slow rocket rounds with splash pressure."; break;
                case SpecialMode.BlastCore: desc = "Direct explosive payload on every shot."; break;
                case SpecialMode.WallPiercer: desc = "Shots phase through walls with lighter punch."; break;
                case SpecialMode.GhostRounds: desc = "Wall-passing portal rounds with unstable damage."; break;
                case SpecialMode.RicochetEngine: desc = "Ricochet bullets that bounce around the arena."; break;
                case SpecialMode.PinballShells: desc = "Extra ricochets and speed for chaos angles."; break;
                case SpecialMode.PortalShot: desc = "Portal-linked rounds with a tighter firing profile."; break;
                case SpecialMode.BunkerBuster: desc = "Wall-breaching explosive shells for cover pressure."; break;
                case SpecialMode.ScatterMissiles: desc = "Split rocket volley with reduced per-shot power."; break;
                case SpecialMode.PhaseRocket: desc = "Ghost rocket that drifts through walls before bursting."; break;
                case SpecialMode.DrillRounds: desc = "Long-travel drilling shots that ignore terrain."; break;
                case SpecialMode.SiegePayload: desc = "Heavy siege shell with large blast and reload tax."; break;
                case SpecialMode.ShrapnelBurst: desc = "Fragmenting spread that fills space with pressure."; break;
                case SpecialMode.MeteorShells: desc = "Huge falling shells with chunky explosions."; break;
                case SpecialMode.EchoWarp: desc = "Portal splash rounds with warped tempo."; break;
                case SpecialMode.AegisField: desc = "Blocking wraps your bullets in a growing force field."; break;
                case SpecialMode.ShockRing: desc = "Block releases a custom shock ring that hurts and shoves enemies."; break;
                case SpecialMode.ReloadCache: desc = "Each block refills ammo and improves gun rhythm."; break;
                case SpecialMode.MedicPulse: desc = "Block converts timing into instant healing."; break;
                case SpecialMode.WarpStepBlock: desc = "Block launches you in your aim direction."; break;
                case SpecialMode.GravityBubble: desc = "Block creates a floaty mobility bubble around you."; break;
                case SpecialMode.MirrorShell: desc = "Block arms your shots with bouncing mirror shells."; break;
                case SpecialMode.GhostScreen: desc = "Block charges phase shots that pass walls."; break;
                case SpecialMode.SiegeReserve: desc = "Blocking stockpiles siege payload into your gun."; break;
                case SpecialMode.ShrapnelGuard: desc = "Block loads fragmentation scatter into the next volleys."; break;
                case SpecialMode.OverhealDrive: desc = "Block overheals your build and thickens the shell."; break;
                case SpecialMode.NovaBrake: desc = "Block emits a braking nova that blasts space open."; break;
                case SpecialMode.ForceWall: desc = "Block inflates a heavy force field around every bullet."; break;
                case SpecialMode.RicochetWard: desc = "Block wards your gun with ricochet splash rounds."; break;
                case SpecialMode.PhaseBattery: desc = "Blocking stores portal and phase energy for shots."; break;
                case SpecialMode.RerollSomeAllPlayers: desc = "Rerolls some cards from every player."; break;
                case SpecialMode.RerollSomeOwnCards: desc = "Rerolls some cards only from you."; break;
                case SpecialMode.RerollAllOwnCards: desc = "Rerolls all your cards."; break;
                case SpecialMode.RerollAllPlayersCards: desc = "Rerolls all cards from everyone."; break;
                case SpecialMode.RerollHalfOwnCards: desc = "Rerolls half your cards."; break;
                case SpecialMode.RerollHalfAllPlayers: desc = "Rerolls half of all players cards."; break;
                case SpecialMode.RerollOneEachPlayer: desc = "Rerolls one card for each player."; break;
                case SpecialMode.RerollTwoOwnCards: desc = "Rerolls two of your cards."; break;
                case SpecialMode.RerollTwoEachPlayer: desc = "Rerolls two cards for each player."; break;
                case SpecialMode.RerollAllOthers: desc = "Rerolls all cards for everyone except you."; break;
                default: desc = "Balanced modifier set."; break;
            }

            // Regular cards cycle by i % 5: positions 0 and 1 are Common, 2 and 3 Uncommon, and 4
            // Rare. So index 3 (i = 2) is Uncommon and index 5 (i = 4) is Rare. The checks below
            // override the cycle for block and reroll cards.
            var rarity = CardInfo.Rarity.Common;
            if (i % 5 == 2 || i % 5 == 3)
            {
                rarity = CardInfo.Rarity.Uncommon;
            }
            else if (i % 5 == 4)
            {
                rarity = CardInfo.Rarity.Rare;
            }

            if (isBlock)
            {
                rarity = CardInfo.Rarity.Rare;
            }
            else if (isReroll)
            {
                rarity = CardInfo.Rarity.Rare;
            }

            // Reroll cards are yellow and block cards blue, whatever the curse flag. Regular
            // curses are purple. Other regular cards alternate, yellow for even i and blue for
            // odd, so index 1 (i = 0) is yellow.
            var theme = isReroll
                ? CardThemeColor.CardThemeColorType.FirepowerYellow
                : (isBlock
                    ? CardThemeColor.CardThemeColorType.DefensiveBlue
                    : (isCurse
                        ? CardThemeColor.CardThemeColorType.EvilPurple
                        : (i % 2 == 0
                            ? CardThemeColor.CardThemeColorType.FirepowerYellow
                            : CardThemeColor.CardThemeColorType.DefensiveBlue)));

            return new CardSpec
            {
                Title = title,
                Description = $"{kind}: {desc}",
                Rarity = rarity,
                Theme = theme,
                DamageMult = damageMult,
                AttackSpeedMult = attackSpeedMult,
                ReloadTimeMult = reloadTimeMult,
                ProjectileSpeedMult = projectileSpeedMult,
                AmmoMult = ammoMult,
                HealthMult = healthMult,
                MoveSpeedMult = moveSpeedMult,
                GravityMult = gravityMult,
                BlockCooldownMult = blockCooldownMult,
                Special = special,
                UseDamage = useFlags[0],
                UseAttackSpeed = useFlags[1],
                UseReload = useFlags[2],
                UseProjectileSpeed = useFlags[3],
                UseAmmo = useFlags[4],
                UseHealth = useFlags[5],
                UseMoveSpeed = useFlags[6],
                UseGravity = useFlags[7],
                UseBlockCooldown = useFlags[8]
            };
        }

        /// <summary>
        /// Gives each of the nine stat positions a random sort key and marks the first count of
        /// them. The positions are distinct, so min(count, 9) flags end up set.
        /// </summary>
        private static bool[] PickPrimaryStats(System.Random rng, int count)
        {
            var picksFlags = new bool[9];
            foreach (var pick in Enumerable.Range(0, 9).OrderBy(_ => rng.Next()).Take(count))
            {
                picksFlags[pick] = true;
            }

            return picksFlags;
        }

        /// <summary>
        /// Block cooldown (position 8) is always set. Then two (70%) or three more come from
        /// health, move speed, reload, ammo, gravity and damage. Attack speed and projectile speed
        /// are never marked here, so a block card has three or four flags.
        /// </summary>
        private static bool[] PickBlockStats(System.Random rng)
        {
            var blockFlags = new bool[9];
            blockFlags[8] = true;

            var secondary = new[] { 5, 6, 2, 4, 7, 0 };
            var extraCount = rng.NextDouble() < 0.7 ? 2 : 3;
            foreach (var idx in secondary.OrderBy(_ => rng.Next()).Take(extraCount))
            {
                blockFlags[idx] = true;
            }

            return blockFlags;
        }

        /// <summary>
        /// The first draw places the value between min and max. A second draw then, with a 65%
        /// chance, pulls it to the card's side of 1: curse rolls are capped at 1 and other rolls
        /// are raised to at least 1. In the other 35% the raw value stays, so curses can still land
        /// above 1 and perks below it.
        /// </summary>
        private static float Roll(System.Random rng, bool curse, float min, float max)
        {
            var value = (float)rng.NextDouble();
            // For example, min 0.72, max 1.58 and a draw of 0.5 give 1.15. A curse whose second
            // draw is under 0.65 turns that into 1.0.
            var mapped = Mathf.Lerp(min, max, value);

            // Keep both good and bad cards in the table, with mixed values.
            if (curse)
            {
                if (rng.NextDouble() < 0.65)
                {
                    mapped = Mathf.Min(1.0f, mapped);
                }
            }
            else
            {
                if (rng.NextDouble() < 0.65)
                {
                    mapped = Mathf.Max(1.0f, mapped);
                }
            }

            // Rounding comes before clamping: 0.6234 becomes 0.62 and then 0.65. The bounds apply
            // to every stat, so a range whose min lies under 0.65 cannot return that min.
            return Mathf.Clamp((float)Math.Round(mapped, 2), 0.65f, 1.65f);
        }
    }
}
