/*
 * Builds each generated card of the pack from one integer index. The abstract CardIndex goes to
 * CardSpecFactory, CardVisualFactory and CardAvailabilityGate. The resulting spec drives the
 * title, description, rarity, theme, the stat rows shown and the modifiers applied. At setup,
 * ApplyCore scales the spec's enabled multipliers onto the card's Gun, CharacterStatModifiers and
 * Block. When a player picks the card, OnAddCard registers the spec's SpecialMode with a
 * per-player BlockPowerTracker and then runs that mode's extra effect, either on the player's
 * components or by rerolling players' cards. Every stat change goes through small reflection
 * helpers that find instance fields by name, so a field that is absent is skipped rather than
 * raising an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnboundLib.Cards;
using UnityEngine;

namespace RoundsCardRerollMod
{
    // Base class for all generated cards.
    // Each subclass only needs to return its CardIndex.
    // Everything else — title, description, rarity, color, art, stats — is generated at runtime.
    public abstract class GeneratedCardBase : CustomCard
    {
        /// <summary>
        /// The single value a subclass supplies. It is passed unchanged to the spec factory, the
        /// art factory and the availability gate, so two subclasses returning the same index
        /// describe the same card.
        /// </summary>
        protected abstract int CardIndex { get; }

        /// <summary>
        /// Not stored: each read calls CardSpecFactory.Create(CardIndex) again, so every override
        /// below and every use inside GetStats, SetupCard and OnAddCard goes back to the factory
        /// for its values.
        /// </summary>
        private CardSpec Spec => CardSpecFactory.Create(CardIndex);

        /// <summary>
        /// Title, description, rarity and theme are read straight from the spec for this index,
        /// with nothing added here.
        /// </summary>
        protected override string GetTitle() => Spec.Title;

        protected override string GetDescription() => Spec.Description;

        protected override CardInfo.Rarity GetRarity() => Spec.Rarity;

        protected override CardThemeColor.CardThemeColorType GetTheme() => Spec.Theme;

        /// <summary>
        /// Art is requested per index, while the card base on the next override is one shared
        /// object for all generated cards.
        /// </summary>
        protected override GameObject GetCardArt() => CardVisualFactory.CreateArtVariant(CardIndex);

        protected override GameObject GetCardBase() => CardVisualFactory.CardBase;

        /// <summary>
        /// Whether this card can appear is decided per index by CardAvailabilityGate, not by
        /// anything in the spec.
        /// </summary>
        public override bool GetEnabled() => CardAvailabilityGate.IsEnabled(CardIndex);

        /// <summary>
        /// Every generated card reports the same fixed mod name, whatever its index.
        /// </summary>
        public override string GetModName() => "Evlevel MegaPack";

        protected override CardInfoStat[] GetStats()
        {
            // Builds one candidate row per core multiplier in a fixed order. Stat returns null for
            // rows that the spec switches off or that are too close to 1x to show, which keeps
            // this list literal uniform.
            List<CardInfoStat> stats = new List<CardInfoStat>
            {
                Stat("Damage", Spec.DamageMult, Spec.UseDamage),
                Stat("Attack Speed", Spec.AttackSpeedMult, Spec.UseAttackSpeed),
                Stat("Reload", Spec.ReloadTimeMult, Spec.UseReload),
                Stat("Projectile Speed", Spec.ProjectileSpeedMult, Spec.UseProjectileSpeed),
                Stat("Ammo", Spec.AmmoMult, Spec.UseAmmo),
                Stat("Health", Spec.HealthMult, Spec.UseHealth),
                Stat("Move Speed", Spec.MoveSpeedMult, Spec.UseMoveSpeed),
                Stat("Gravity", Spec.GravityMult, Spec.UseGravity),
                Stat("Block Cooldown", Spec.BlockCooldownMult, Spec.UseBlockCooldown)
            };

            // Drops the null placeholders from Stat, so a spec with no visible changes yields an
            // empty list before the Extra row is considered.
            stats = stats.Where(s => s != null).ToList();
            // A special mode adds one more row whose amount is the enum member's name as text;
            // SpecialMode.None adds nothing.
            if (Spec.Special != SpecialMode.None)
            {
                // The Extra row is always marked positive with the Some amount, whatever that
                // mode's effects actually do to the stats.
                stats.Add(new CardInfoStat
                {
                    stat = "Extra",
                    amount = Spec.Special.ToString(),
                    positive = true,
                    simepleAmount = CardInfoStat.SimpleAmount.Some
                });
            }

            return stats.ToArray();
        }

        public override void SetupCard(
            CardInfo cardInfo,
            Gun gun,
            ApplyCardStats cardStats,
            CharacterStatModifiers statModifiers,
            Block block)
        {
            // Lets a player hold several copies. Because ApplyCore and OnAddCard multiply current
            // values, each extra copy compounds: two copies with a 1.2 damage multiplier give
            // 1.44x.
            cardInfo.allowMultiple = true;
            // Core multipliers go onto the Gun, CharacterStatModifiers and Block passed in for
            // this card at setup. The special effects below are written onto the picking player's
            // own components in OnAddCard.
            ApplyCore(gun, statModifiers, block, Spec);
        }

        public override void OnAddCard(
            Player player,
            Gun gun,
            GunAmmo gunAmmo,
            CharacterData data,
            HealthHandler health,
            Gravity gravity,
            Block block,
            CharacterStatModifiers characterStats)
        {
            // Runs on every pick, SpecialMode.None included. The tracker component is created on
            // the first pick and reused afterwards, and the null-conditional call skips
            // registration when no tracker came back for a null player.
            BlockPowerTracker tracker = EnsureBlockPowerTracker(player);
            tracker?.Register(Spec.Special);

            // Each case scales live fields on the player's gun, gunAmmo, stats or block, so
            // effects compound with earlier picks. Modes without a case here, None among them,
            // change nothing beyond the tracker registration above.
            switch (Spec.Special)
            {
                case SpecialMode.CoinFlip:
                    {
                        // One coin toss drives both fields: a roll above 0.5 gives damage and
                        // movement speed 1.3x each, otherwise both drop to 0.8x.
                        float mult = UnityEngine.Random.value > 0.5f ? 1.3f : 0.8f;
                        TryScaleFloat(gun, new[] { "damage" }, mult);
                        TryScaleFloat(characterStats, new[] { "movementSpeed" }, mult);
                        break;
                    }
                case SpecialMode.TinyBullets:
                    // The name lists are fallbacks. TryScaleFloat changes only the first listed
                    // name that exists as a float or int field, so at most one of projectileSize,
                    // bulletSize and size is scaled.
                    TryScaleFloat(gun, new[] { "projectileSize", "bulletSize", "size" }, 0.75f);
                    TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, 1.12f);
                    break;
                case SpecialMode.BigBullets:
                    TryScaleFloat(gun, new[] { "projectileSize", "bulletSize", "size" }, 1.35f);
                    TryScaleFloat(gun, new[] { "damage" }, 1.15f);
                    break;
                case SpecialMode.HyperJump:
                    // Tries jump, then jumpImpulse, then jumpPower, and scales only the first one
                    // found; gravity is lowered alongside it.
                    TryScaleFloat(characterStats, new[] { "jump", "jumpImpulse", "jumpPower" }, 1.35f);
                    TryScaleFloat(characterStats, new[] { "gravity" }, 0.82f);
                    break;
                case SpecialMode.HeavyBoots:
                    TryScaleFloat(characterStats, new[] { "gravity" }, 1.25f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 0.9f);
                    break;
                case SpecialMode.StatLottery:
                    // Picks one of four fixed trade-offs from ApplyLottery; OverdriveLottery below
                    // reuses the same helper up to twice.
                    ApplyLottery(gun, characterStats, block);
                    break;
                case SpecialMode.GravityFlip:
                    {
                        // Unlike CoinFlip, the high roll here lowers gravity to 0.65x and the low
                        // roll raises it to 1.45x.
                        float mult = UnityEngine.Random.value > 0.5f ? 0.65f : 1.45f;
                        TryScaleFloat(characterStats, new[] { "gravity" }, mult);
                        break;
                    }
                case SpecialMode.GlassOverdrive:
                    TryScaleFloat(gun, new[] { "damage" }, 1.45f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.2f);
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.75f);
                    break;
                case SpecialMode.TankMode:
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 1.35f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 0.8f);
                    TryScaleFloat(gun, new[] { "damage" }, 1.15f);
                    break;
                case SpecialMode.ChaosGift:
                    {
                        // Three bands from one roll. Below 0.2 boosts damage 1.7x and movement
                        // 1.25x. From 0.2 up to 0.4 cuts damage to 0.72x and health to 0.78x. Any
                        // roll of 0.4 or more leaves the stats unchanged.
                        float roll = UnityEngine.Random.value;
                        if (roll < 0.2f)
                        {
                            TryScaleFloat(gun, new[] { "damage" }, 1.7f);
                            TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.25f);
                        }
                        else if (roll < 0.4f)
                        {
                            TryScaleFloat(gun, new[] { "damage" }, 0.72f);
                            TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.78f);
                        }
                        break;
                    }
                case SpecialMode.VampBurst:
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 1.18f);
                    // Ammo is scaled on the GunAmmo component, not on Gun, and only maxAmmo is
                    // touched when it exists. An int field is rounded and kept at least 1: 3
                    // rounds times 0.85 is 2.55, which rounds to 3.
                    TryScaleFloat(gunAmmo, new[] { "maxAmmo", "ammo" }, 0.85f);
                    TryScaleFloat(gun, new[] { "damage" }, 1.1f);
                    break;
                case SpecialMode.MomentumRush:
                    // Either a mobility branch (movement 1.3x, projectile speed 1.2x) or a damage
                    // branch (damage 1.25x, movement 0.88x), with roughly even odds.
                    if (UnityEngine.Random.value > 0.5f)
                    {
                        TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.3f);
                        TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.2f);
                    }
                    else
                    {
                        TryScaleFloat(gun, new[] { "damage" }, 1.25f);
                        TryScaleFloat(characterStats, new[] { "movementSpeed" }, 0.88f);
                    }
                    break;
                case SpecialMode.AmmoForge:
                    TryScaleFloat(gunAmmo, new[] { "maxAmmo", "ammo" }, 1.25f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.15f);
                    TryScaleFloat(gun, new[] { "damage" }, 1.08f);
                    break;
                case SpecialMode.PhaseStep:
                    // The block cooldown group tries cdMultiplier, then cooldownMultiplier, then
                    // cooldown, and scales only the first one found, here by 0.8.
                    TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, 0.8f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.15f);
                    break;
                case SpecialMode.Reversal:
                    {
                        // The int overload of Range excludes its upper bound, so each swing is 0,
                        // 1 or 2. swingA picks one of three gun or movement changes and swingB
                        // independently picks one of three health, gravity or ammo changes, so
                        // every pick applies exactly two.
                        int swingA = UnityEngine.Random.Range(0, 3);
                        int swingB = UnityEngine.Random.Range(0, 3);

                        if (swingA == 0) TryScaleFloat(gun, new[] { "damage" }, 1.35f);
                        if (swingA == 1) TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.25f);
                        if (swingA == 2) TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 0.75f);

                        if (swingB == 0) TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.82f);
                        if (swingB == 1) TryScaleFloat(characterStats, new[] { "gravity" }, 1.2f);
                        if (swingB == 2) TryScaleFloat(gunAmmo, new[] { "maxAmmo", "ammo" }, 0.85f);
                        break;
                    }
                case SpecialMode.RicochetDance:
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.28f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 0.88f);
                    TryScaleFloat(gun, new[] { "damage" }, 0.92f);
                    break;
                case SpecialMode.BerserkerCore:
                    TryScaleFloat(gun, new[] { "damage" }, 1.35f);
                    TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, 1.2f);
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.78f);
                    break;
                case SpecialMode.SniperStance:
                    TryScaleFloat(gun, new[] { "damage" }, 1.4f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.35f);
                    TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, 0.8f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 0.88f);
                    break;
                case SpecialMode.CloseQuarters:
                    TryScaleFloat(gun, new[] { "damage" }, 1.22f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.18f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 0.85f);
                    break;
                case SpecialMode.BlinkStep:
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.2f);
                    TryScaleFloat(characterStats, new[] { "gravity" }, 0.8f);
                    TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, 0.85f);
                    break;
                case SpecialMode.Overclock:
                    TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, 1.28f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 0.82f);
                    TryScaleFloat(gunAmmo, new[] { "maxAmmo", "ammo" }, 0.86f);
                    break;
                case SpecialMode.FrostCore:
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 1.26f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 0.86f);
                    TryScaleFloat(characterStats, new[] { "gravity" }, 1.12f);
                    break;
                case SpecialMode.InfernalTrade:
                    TryScaleFloat(gun, new[] { "damage" }, 1.45f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.15f);
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.74f);
                    break;
                case SpecialMode.AeroGlass:
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.24f);
                    TryScaleFloat(characterStats, new[] { "gravity" }, 0.78f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.2f);
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.82f);
                    break;
                case SpecialMode.AnchorHeart:
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 1.34f);
                    TryScaleFloat(characterStats, new[] { "gravity" }, 1.2f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 0.82f);
                    break;
                case SpecialMode.DiceAmmo:
                    {
                        // Only the ammo multiplier is random; the 1.08x damage change always
                        // applies.
                        float ammoMult = UnityEngine.Random.value > 0.5f ? 1.45f : 0.7f;
                        TryScaleFloat(gunAmmo, new[] { "maxAmmo", "ammo" }, ammoMult);
                        TryScaleFloat(gun, new[] { "damage" }, 1.08f);
                        break;
                    }
                case SpecialMode.TwinPulse:
                    // The upper bound 4 is exclusive, so these two pulses come only from cases 0
                    // to 3 of ApplyPulse, never the block or gravity pulse. Both draws can land on
                    // the same case and stack: two damage pulses give 1.18 × 1.18 ≈ 1.39x.
                    ApplyPulse(UnityEngine.Random.Range(0, 4), gun, characterStats, block);
                    ApplyPulse(UnityEngine.Random.Range(0, 4), gun, characterStats, block);
                    break;
                case SpecialMode.LastStand:
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.72f);
                    TryScaleFloat(gun, new[] { "damage" }, 1.38f);
                    TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, 0.88f);
                    break;
                case SpecialMode.FeatherFall:
                    TryScaleFloat(characterStats, new[] { "gravity" }, 0.68f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.16f);
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.86f);
                    break;
                case SpecialMode.IronSkin:
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 1.32f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 0.84f);
                    TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, 0.9f);
                    break;
                case SpecialMode.BloodTax:
                    TryScaleFloat(gun, new[] { "damage" }, 1.28f);
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.82f);
                    TryScaleFloat(gunAmmo, new[] { "maxAmmo", "ammo" }, 0.88f);
                    break;
                case SpecialMode.TurboBlock:
                    TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, 0.72f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.12f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.12f);
                    break;
                case SpecialMode.StaticCharge:
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.22f);
                    TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, 1.12f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.1f);
                    break;
                case SpecialMode.LongGame:
                    TryScaleFloat(gunAmmo, new[] { "maxAmmo", "ammo" }, 1.35f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 0.92f);
                    TryScaleFloat(gun, new[] { "damage" }, 0.94f);
                    break;
                case SpecialMode.WildMagic:
                    // With Range(0, 6) a draw of 5 reaches ApplyPulse's default gravity case, so
                    // all six pulses are possible here, and repeats stack.
                    for (int i = 0; i < 3; i++)
                        ApplyPulse(UnityEngine.Random.Range(0, 6), gun, characterStats, block);
                    break;
                case SpecialMode.QuantumFlux:
                    {
                        // Range(2, 5) yields 2, 3 or 4 pulses, each drawn independently over all
                        // six cases.
                        int pulses = UnityEngine.Random.Range(2, 5);
                        for (int i = 0; i < pulses; i++)
                            ApplyPulse(UnityEngine.Random.Range(0, 6), gun, characterStats, block);
                        break;
                    }
                case SpecialMode.ProbabilityStorm:
                    // Each line draws its own random value, so the four stats are decided
                    // independently rather than as one good or bad roll.
                    TryScaleFloat(gun, new[] { "damage" }, UnityEngine.Random.value > 0.5f ? 1.5f : 0.65f);
                    TryScaleFloat(characterStats, new[] { "movementSpeed" }, UnityEngine.Random.value > 0.5f ? 1.45f : 0.7f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, UnityEngine.Random.value > 0.5f ? 0.72f : 1.38f);
                    TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, UnityEngine.Random.value > 0.5f ? 1.48f : 0.68f);
                    break;
                case SpecialMode.RealityWarp:
                    {
                        // Offense and defense are tied. A 1.55x damage roll pairs with 0.72x
                        // health, and a 0.68x roll pairs with 1.48x health. Movement and gravity
                        // are paired the same way from a second roll: 1.5x movement with 1.3x
                        // gravity, 0.7x with 0.78x.
                        float offense = UnityEngine.Random.value > 0.5f ? 1.55f : 0.68f;
                        TryScaleFloat(gun, new[] { "damage" }, offense);
                        TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, offense > 1f ? 0.72f : 1.48f);
                        float move = UnityEngine.Random.value > 0.5f ? 1.5f : 0.7f;
                        TryScaleFloat(characterStats, new[] { "movementSpeed" }, move);
                        TryScaleFloat(characterStats, new[] { "gravity" }, move > 1f ? 1.3f : 0.78f);
                        break;
                    }
                case SpecialMode.LuckyDraw:
                    // About 70% of picks apply pulses 0 and 2 (damage 1.18x, movement 1.15x). The
                    // rest cut damage to 0.65x and health to 0.7x.
                    if (UnityEngine.Random.value < 0.7f)
                    {
                        ApplyPulse(0, gun, characterStats, block);
                        ApplyPulse(2, gun, characterStats, block);
                    }
                    else
                    {
                        TryScaleFloat(gun, new[] { "damage" }, 0.65f);
                        TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.7f);
                    }
                    break;
                case SpecialMode.ChaoticMerge:
                    {
                        // Three independent draws over all six pulses. Equal draws stack
                        // multiplicatively: three movement pulses give about 1.52x.
                        int firstPulse = UnityEngine.Random.Range(0, 6);
                        int secondPulse = UnityEngine.Random.Range(0, 6);
                        int thirdPulse = UnityEngine.Random.Range(0, 6);
                        ApplyPulse(firstPulse, gun, characterStats, block);
                        ApplyPulse(secondPulse, gun, characterStats, block);
                        ApplyPulse(thirdPulse, gun, characterStats, block);
                        break;
                    }
                // The first lottery always runs. A second one, which may repeat the same pick,
                // runs on about half the picks.
                case SpecialMode.OverdriveLottery:
                    ApplyLottery(gun, characterStats, block);
                    if (UnityEngine.Random.value > 0.5f)
                        ApplyLottery(gun, characterStats, block);
                    break;
                case SpecialMode.QuantumTangle:
                    {
                        // One multiplier is drawn and the paired stat moves the other way. For
                        // example, tangle 0 with 1.3 gives damage 1.3x and health 0.8x, while 0.77
                        // gives damage 0.77x and health 1.25x.
                        int tangle = UnityEngine.Random.Range(0, 3);
                        float tangleMult = UnityEngine.Random.value > 0.5f ? 1.3f : 0.77f;
                        if (tangle == 0)
                        {
                            TryScaleFloat(gun, new[] { "damage" }, tangleMult);
                            TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, tangleMult > 1f ? 0.8f : 1.25f);
                        }
                        else if (tangle == 1)
                        {
                            TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, tangleMult);
                            TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, tangleMult > 1f ? 0.85f : 1.2f);
                        }
                        else
                        {
                            TryScaleFloat(characterStats, new[] { "movementSpeed" }, tangleMult);
                            TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, tangleMult > 1f ? 1.15f : 0.88f);
                        }
                        break;
                    }
                case SpecialMode.VortexSwap:
                    {
                        // Three independent indices into this table. The same factor can be used
                        // for more than one stat, so damage, movement and health can all rise or
                        // all fall together.
                        float[] vortex = { 1.35f, 0.75f, 1.25f, 0.8f, 1.4f, 0.7f };
                        TryScaleFloat(gun, new[] { "damage" }, vortex[UnityEngine.Random.Range(0, vortex.Length)]);
                        TryScaleFloat(characterStats, new[] { "movementSpeed" }, vortex[UnityEngine.Random.Range(0, vortex.Length)]);
                        TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, vortex[UnityEngine.Random.Range(0, vortex.Length)]);
                        break;
                    }
                case SpecialMode.InfinityStone:
                    // All or nothing. The high branch raises damage, movement and health together;
                    // the low branch lowers damage and health and scales reload time by 1.4.
                    if (UnityEngine.Random.value > 0.5f)
                    {
                        TryScaleFloat(gun, new[] { "damage" }, 1.6f);
                        TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.5f);
                        TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 1.55f);
                    }
                    else
                    {
                        TryScaleFloat(gun, new[] { "damage" }, 0.62f);
                        TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.65f);
                        TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.4f);
                    }
                    break;
                case SpecialMode.PrimalChaosShift:
                    // Two independent rolls, so the same branch can run twice and compound: damage
                    // 1.4 × 1.4 = 1.96x with health 0.75 × 0.75 ≈ 0.56x.
                    for (int i = 0; i < 2; i++)
                    {
                        if (UnityEngine.Random.value > 0.5f)
                        {
                            TryScaleFloat(gun, new[] { "damage" }, 1.4f);
                            TryScaleFloat(characterStats, new[] { "health", "maxHealth" }, 0.75f);
                        }
                        else
                        {
                            TryScaleFloat(characterStats, new[] { "movementSpeed" }, 1.38f);
                            TryScaleFloat(characterStats, new[] { "gravity" }, 0.8f);
                        }
                    }
                    break;
                case SpecialMode.RocketFuse:
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 0.8f);
                    TryScaleFloat(gun, new[] { "projectileSize", "bulletSize", "size" }, 1.15f);
                    // TrySetFloat writes an absolute value rather than scaling. Repeated picks
                    // therefore do not stack, and whichever explosion mode is picked last decides
                    // range and damage.
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 0.85f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.38f);
                    break;
                case SpecialMode.BlastCore:
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 1.1f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.48f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.08f);
                    break;
                case SpecialMode.WallPiercer:
                    // Sets the flag only when a bool field named ignoreWalls exists; later picks
                    // that set it again change nothing further.
                    TrySetBool(gun, new[] { "ignoreWalls" }, true);
                    TryScaleFloat(gun, new[] { "damage" }, 0.94f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.08f);
                    break;
                case SpecialMode.GhostRounds:
                    TrySetBool(gun, new[] { "ignoreWalls" }, true);
                    // TryAddInt adds to the current count, so each pick of a portal mode raises
                    // bulletPortal by one more.
                    TryAddInt(gun, new[] { "bulletPortal" }, 1);
                    TryScaleFloat(gun, new[] { "damage" }, 0.9f);
                    break;
                case SpecialMode.RicochetEngine:
                    // Bounces add up across picks: two RicochetEngine picks and one PinballShells
                    // add 2 + 2 + 3 = 7 to reflects.
                    TryAddInt(gun, new[] { "reflects" }, 2);
                    TryScaleFloat(gun, new[] { "damage" }, 0.93f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.08f);
                    break;
                case SpecialMode.PinballShells:
                    TryAddInt(gun, new[] { "reflects" }, 3);
                    TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, 1.08f);
                    TryScaleFloat(gun, new[] { "damage" }, 0.86f);
                    break;
                case SpecialMode.PortalShot:
                    TryAddInt(gun, new[] { "bulletPortal" }, 1);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 0.92f);
                    TryScaleFloat(gun, new[] { "damage" }, 1.08f);
                    break;
                case SpecialMode.BunkerBuster:
                    TrySetBool(gun, new[] { "ignoreWalls" }, true);
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 0.95f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.44f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.14f);
                    TryScaleFloat(gun, new[] { "damage" }, 1.08f);
                    break;
                case SpecialMode.ScatterMissiles:
                    // Adds whole projectiles one per pick, while per-shot damage drops to 0.82x
                    // and projectile speed to 0.84x.
                    TryAddInt(gun, new[] { "numberOfProjectiles" }, 1);
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 0.65f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.26f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 0.84f);
                    TryScaleFloat(gun, new[] { "damage" }, 0.82f);
                    break;
                case SpecialMode.PhaseRocket:
                    TrySetBool(gun, new[] { "ignoreWalls" }, true);
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 0.75f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.3f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 0.88f);
                    break;
                case SpecialMode.DrillRounds:
                    TrySetBool(gun, new[] { "ignoreWalls" }, true);
                    // Overwrites destroyBulletAfter with 6 instead of scaling it, so stacking this
                    // mode does not lengthen it further.
                    TrySetFloat(gun, new[] { "destroyBulletAfter" }, 6f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.1f);
                    TryScaleFloat(gun, new[] { "damage" }, 0.92f);
                    break;
                case SpecialMode.SiegePayload:
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 1.3f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.55f);
                    TryScaleFloat(gun, new[] { "projectileSize", "bulletSize", "size" }, 1.24f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.18f);
                    break;
                case SpecialMode.ShrapnelBurst:
                    TryAddInt(gun, new[] { "numberOfProjectiles" }, 2);
                    TryScaleFloat(gun, new[] { "projectileSize", "bulletSize", "size" }, 0.86f);
                    TryScaleFloat(gun, new[] { "damage" }, 0.8f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.06f);
                    break;
                case SpecialMode.MeteorShells:
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 1.45f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.62f);
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 0.72f);
                    TryScaleFloat(gun, new[] { "projectileSize", "bulletSize", "size" }, 1.3f);
                    break;
                case SpecialMode.EchoWarp:
                    TryAddInt(gun, new[] { "bulletPortal" }, 1);
                    TrySetFloat(gun, new[] { "explodeNearEnemyRange" }, 0.8f);
                    TrySetFloat(gun, new[] { "explodeNearEnemyDamage" }, 0.32f);
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 1.1f);
                    break;
                case SpecialMode.RerollSomeAllPlayers:
                    // Every reroll mode passes the picking player as source. Here 0.35 of each
                    // player's card count is rounded and then clamped to at least one card: 7
                    // cards give 2.45, which rounds to 2.
                    RerollCards(player, includeSelf: true, includeOthers: true, rerollAll: false, fraction: 0.35f, fixedCount: 0);
                    break;
                case SpecialMode.RerollSomeOwnCards:
                    RerollCards(player, includeSelf: true, includeOthers: false, rerollAll: false, fraction: 0.45f, fixedCount: 0);
                    break;
                case SpecialMode.RerollAllOwnCards:
                    RerollCards(player, includeSelf: true, includeOthers: false, rerollAll: true, fraction: 1f, fixedCount: 0);
                    break;
                case SpecialMode.RerollAllPlayersCards:
                    RerollCards(player, includeSelf: true, includeOthers: true, rerollAll: true, fraction: 1f, fixedCount: 0);
                    break;
                case SpecialMode.RerollHalfOwnCards:
                    // Half of each own card list, for example 6 cards give 3 rerolled slots and 1
                    // card gives 1.
                    RerollCards(player, includeSelf: true, includeOthers: false, rerollAll: false, fraction: 0.5f, fixedCount: 0);
                    break;
                case SpecialMode.RerollHalfAllPlayers:
                    RerollCards(player, includeSelf: true, includeOthers: true, rerollAll: false, fraction: 0.5f, fixedCount: 0);
                    break;
                case SpecialMode.RerollOneEachPlayer:
                    // A positive fixedCount overrides fraction: exactly one card per living
                    // player, and none for a player with an empty list.
                    RerollCards(player, includeSelf: true, includeOthers: true, rerollAll: false, fraction: 0f, fixedCount: 1);
                    break;
                case SpecialMode.RerollTwoOwnCards:
                    RerollCards(player, includeSelf: true, includeOthers: false, rerollAll: false, fraction: 0f, fixedCount: 2);
                    break;
                case SpecialMode.RerollTwoEachPlayer:
                    RerollCards(player, includeSelf: true, includeOthers: true, rerollAll: false, fraction: 0f, fixedCount: 2);
                    break;
                case SpecialMode.RerollAllOthers:
                    // Skips the picker by playerID and replaces every card of each other living
                    // player.
                    RerollCards(player, includeSelf: false, includeOthers: true, rerollAll: true, fraction: 1f, fixedCount: 0);
                    break;
            }
        }

        /// <summary>
        /// Returns the existing tracker on the player's GameObject or adds one, so this path leaves
        /// at most one tracker per player. A null player yields null.
        /// </summary>
        private static BlockPowerTracker EnsureBlockPowerTracker(Player player)
        {
            if (player == null)
                return null;

            BlockPowerTracker tracker = player.gameObject.GetComponent<BlockPowerTracker>();
            if (tracker == null)
                tracker = player.gameObject.AddComponent<BlockPowerTracker>();

            return tracker;
        }

        /// <summary>
        /// Rerolls cards in place in each selected living player's currentCards list, then
        /// reapplies stats and rebuilds the card bar. Dead players are never touched, but their
        /// cards are put back on the rebuilt bar. With rerollAll set, every slot is replaced.
        /// Otherwise a positive fixedCount wins over fraction, and fraction is used only when
        /// fixedCount is 0.
        /// </summary>
        private static void RerollCards(Player source, bool includeSelf, bool includeOthers, bool rerollAll, float fraction, int fixedCount)
        {
            // CardChoice.instance.cards = the master pool of every card available in this session.
            CardInfo[] cardPool = CardChoice.instance != null ? CardChoice.instance.cards : null;
            // Without a CardChoice instance, or with an empty pool, nothing is rerolled and the
            // card bar is left untouched.
            if (cardPool == null || cardPool.Length == 0)
                return;

            // The full array is kept for the bar rebuild below, while only living players with
            // data are eligible for rerolling.
            Player[] allPlayers = UnityEngine.Object.FindObjectsOfType<Player>();
            List<Player> players = allPlayers
                .Where(p => p != null && p.data != null && !p.data.dead)
                .ToList();

            foreach (Player targetPlayer in players)
            {
                // Identity is decided by playerID. With a null source no player counts as the
                // source, so only includeOthers decides who is rerolled.
                bool isSource = source != null && targetPlayer.playerID == source.playerID;
                if (isSource && !includeSelf) continue;
                if (!isSource && !includeOthers) continue;

                // This is the player's own list, so the index assignments below change the cards
                // they hold directly.
                List<CardInfo> ownedCards = targetPlayer.data.currentCards;
                if (ownedCards == null || ownedCards.Count == 0)
                    continue;

                // Determine how many slots to reroll.
                int rerollCount;
                // Count rules for a player with 4 cards: rerollAll gives 4; fixedCount 2 gives 2;
                // fixedCount 6 is capped at 4; fraction 0.45 gives 1.8, which rounds to 2;
                // fraction 0 with fixedCount 0 is clamped up to 1.
                if (rerollAll)
                    rerollCount = ownedCards.Count;
                else if (fixedCount > 0)
                    rerollCount = Mathf.Min(fixedCount, ownedCards.Count);
                else
                    rerollCount = Mathf.Clamp(Mathf.RoundToInt(ownedCards.Count * fraction), 1, ownedCards.Count);

                // Pick random indices to replace.
                List<int> indices = Enumerable.Range(0, ownedCards.Count)
                    .OrderBy(_ => UnityEngine.Random.value)
                    .Take(rerollCount)
                    .ToList();

                // The indices come from a random shuffle of 0 to Count − 1 cut to rerollCount, so
                // each slot is replaced at most once per call.
                foreach (int idx in indices)
                {
                    CardInfo current = ownedCards[idx];
                    CardInfo replacement = GetRandomReplacement(cardPool, current);
                    if (replacement != null)
                        ownedCards[idx] = replacement;
                }

                // Re-apply stats so the new cards' modifiers take effect.
                ApplyCardStats statsApplier = targetPlayer.GetComponentInChildren<ApplyCardStats>();
                if (statsApplier != null)
                {
                    // ApplyStats is looked up by name, non-public instance methods included, and
                    // invoked with no arguments. When no such method is found, the call is skipped
                    // and only the card list changes.
                    MethodInfo applyStats = typeof(ApplyCardStats).GetMethod(
                        "ApplyStats",
                        BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                    );
                    applyStats?.Invoke(statsApplier, null);
                }
            }

            // Refresh the in-game HUD so players see their new cards.
            if (CardBarHandler.instance != null)
            {
                // The whole bar is cleared and rebuilt from every player's current list, dead
                // ones included, not only the players that were rerolled. Cards are added under
                // teamID, which is the key the bar uses here.
                CardBarHandler.instance.ResetCardBards();
                foreach (Player p in allPlayers)
                {
                    // Null players, null data and null lists are skipped, and null entries inside
                    // a list are not added to the bar.
                    if (p == null || p.data == null || p.data.currentCards == null) continue;
                    foreach (CardInfo card in p.data.currentCards)
                    {
                        if (card != null)
                            CardBarHandler.instance.AddCard(p.teamID, card);
                    }
                }
            }
        }

        /// <summary>
        /// Draws uniformly from the whole pool. A card that appears several times in the pool is
        /// therefore more likely to be drawn, and candidates are compared to the current card by
        /// reference.
        /// </summary>
        private static CardInfo GetRandomReplacement(CardInfo[] cardPool, CardInfo current)
        {
            // Up to 24 draws look for a non-null card other than the current one. If all of them
            // fail, the slot keeps its current card, as happens when the pool holds only that
            // card.
            const int maxTries = 24;
            for (int i = 0; i < maxTries; i++)
            {
                CardInfo candidate = cardPool[UnityEngine.Random.Range(0, cardPool.Length)];
                if (candidate != null && candidate != current)
                    return candidate;
            }

            return current;
        }

        /// <summary>
        /// Pulse table: 0 damage 1.18x; 1 reload time 0.85x; 2 movement 1.15x; 3 health 1.12x; 4
        /// block cooldown 0.9x. Every other value, 5 included, gives a coin flip of gravity 0.86x
        /// or 1.16x.
        /// </summary>
        private static void ApplyPulse(int pulse, Gun gun, CharacterStatModifiers stats, Block block)
        {
            switch (pulse)
            {
                case 0:
                    TryScaleFloat(gun, new[] { "damage" }, 1.18f);
                    break;
                case 1:
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 0.85f);
                    break;
                case 2:
                    TryScaleFloat(stats, new[] { "movementSpeed" }, 1.15f);
                    break;
                case 3:
                    TryScaleFloat(stats, new[] { "health", "maxHealth" }, 1.12f);
                    break;
                case 4:
                    TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, 0.9f);
                    break;
                default:
                    TryScaleFloat(stats, new[] { "gravity" }, UnityEngine.Random.value > 0.5f ? 0.86f : 1.16f);
                    break;
            }
        }

        /// <summary>
        /// Turns one multiplier into a card row. Disabled stats and changes under 6% in either
        /// direction return null: 1.05 is hidden, while 1.25 is shown.
        /// </summary>
        private static CardInfoStat Stat(string label, float mult, bool enabled)
        {
            if (!enabled)
                return null;

            if (Mathf.Abs(mult - 1f) < 0.06f)
                return null;

            // The sign is written separately and the magnitude rounded, so the text carries
            // exactly one sign. For example, 0.8 gives about −20, shown as "-20%" with positive
            // false and the lower amount; 1.25 gives "+25%" with Some.
            float pct = (mult - 1f) * 100f;
            bool positive = pct >= 0f;
            string amount = (positive ? "+" : "-") + Mathf.Abs(Mathf.RoundToInt(pct)) + "%";

            return new CardInfoStat
            {
                stat = label,
                amount = amount,
                positive = positive,
                simepleAmount = positive
                    ? CardInfoStat.SimpleAmount.Some
                    : CardInfoStat.SimpleAmount.lower
            };
        }

        private static void ApplyLottery(Gun gun, CharacterStatModifiers stats, Block block)
        {
            // Range(0, 4) gives 0 to 3, so only pick 3 reaches the default branch.
            int pick = UnityEngine.Random.Range(0, 4);
            switch (pick)
            {
                case 0:
                    TryScaleFloat(gun, new[] { "damage" }, 1.25f);
                    TryScaleFloat(stats, new[] { "movementSpeed" }, 0.9f);
                    break;
                case 1:
                    TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, 0.8f);
                    TryScaleFloat(gun, new[] { "damage" }, 0.9f);
                    break;
                case 2:
                    TryScaleFloat(stats, new[] { "health", "maxHealth" }, 1.2f);
                    TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, 1.15f);
                    break;
                default:
                    TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, 1.25f);
                    TryScaleFloat(stats, new[] { "gravity" }, 1.12f);
                    break;
            }
        }

        /// <summary>
        /// Applies only the multipliers whose Use flag is set, in a fixed order. Each group targets
        /// fallback field names, and a group whose names are all absent is left unchanged.
        /// </summary>
        private static void ApplyCore(Gun gun, CharacterStatModifiers stats, Block block, CardSpec spec)
        {
            if (spec.UseDamage)
                TryScaleFloat(gun, new[] { "damage" }, spec.DamageMult);

            if (spec.UseAttackSpeed)
                TryScaleFloat(gun, new[] { "attackSpeed", "timeBetweenBullets" }, spec.AttackSpeedMult);

            if (spec.UseReload)
                TryScaleFloat(gun, new[] { "reloadTime", "reloadTimeAdd" }, spec.ReloadTimeMult);

            if (spec.UseProjectileSpeed)
                TryScaleFloat(gun, new[] { "projectileSpeed", "bulletSpeed" }, spec.ProjectileSpeedMult);

            // Core ammo scaling targets the Gun fields ammo or numberOfProjectiles, not the
            // GunAmmo component that the special modes use.
            if (spec.UseAmmo)
                TryScaleFloat(gun, new[] { "ammo", "numberOfProjectiles" }, spec.AmmoMult);

            if (spec.UseHealth)
                TryScaleFloat(stats, new[] { "health", "maxHealth" }, spec.HealthMult);

            // runSpeed is tried only when movementSpeed is absent or is neither a float nor an int
            // field.
            if (spec.UseMoveSpeed)
                TryScaleFloat(stats, new[] { "movementSpeed", "runSpeed" }, spec.MoveSpeedMult);

            if (spec.UseGravity)
                TryScaleFloat(stats, new[] { "gravity" }, spec.GravityMult);

            if (spec.UseBlockCooldown)
                TryScaleFloat(block, new[] { "cdMultiplier", "cooldownMultiplier", "cooldown" }, spec.BlockCooldownMult);
        }

        // Multiplies a numeric field by `multiplier`. Tries float first, then int.
        // Returns true if the field was found and updated.
        private static bool TryScaleFloat(object target, IEnumerable<string> names, float multiplier)
        {
            // A null target returns false, so callers can pass a missing component without
            // checking it first.
            if (target == null)
                return false;

            Type type = target.GetType();
            foreach (string name in names)
            {
                FieldInfo field = type.GetField(
                    name,
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                );

                if (field == null)
                    continue;

                // Only the first name that exists with a float or int type is changed. A name
                // whose field has another type is passed over, and the next name is tried.
                if (field.FieldType == typeof(float))
                {
                    float current = (float)field.GetValue(target);
                    field.SetValue(target, current * multiplier);
                    return true;
                }

                if (field.FieldType == typeof(int))
                {
                    int current = (int)field.GetValue(target);
                    // Int fields are rounded and never drop below 1: 3 × 0.75 = 2.25 becomes 2,
                    // and 1 × 0.4 = 0.4 rounds to 0 and is raised to 1. Float fields take the
                    // exact product.
                    field.SetValue(target, Mathf.Max(1, Mathf.RoundToInt(current * multiplier)));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes the value into the first listed float field found. Names that exist with another
        /// type are skipped, and the return value reports whether any write happened.
        /// </summary>
        private static bool TrySetFloat(object target, IEnumerable<string> names, float value)
        {
            if (target == null) return false;
            Type type = target.GetType();
            foreach (string name in names)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null && field.FieldType == typeof(float))
                {
                    field.SetValue(target, value);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same search as TrySetFloat but writes only into a bool field, replacing
        /// whatever value it held.
        /// </summary>
        private static bool TrySetBool(object target, IEnumerable<string> names, bool value)
        {
            if (target == null) return false;
            Type type = target.GetType();
            foreach (string name in names)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null && field.FieldType == typeof(bool))
                {
                    field.SetValue(target, value);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds delta to the first matching int field, with the result floored at 0. A negative
        /// delta can lower a count only to zero: 1 + (−3) gives 0.
        /// </summary>
        private static bool TryAddInt(object target, IEnumerable<string> names, int delta)
        {
            if (target == null) return false;
            Type type = target.GetType();
            foreach (string name in names)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null && field.FieldType == typeof(int))
                {
                    int current = (int)field.GetValue(target);
                    field.SetValue(target, Mathf.Max(0, current + delta));
                    return true;
                }
            }
            return false;
        }
    }
}
