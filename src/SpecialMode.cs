/*
 * Lists the special modes as an internal enum, so only code in the same assembly can name it.
 * Values are assigned implicitly from 0 in declaration order, giving 86 members, from None = 0 to
 * RerollAllOthers = 85.
 */
namespace RoundsCardRerollMod
{
    /// <summary>
    /// The underlying type is int by default, and None holds 0. So default(SpecialMode), and any
    /// field of this type left unassigned, equals None.
    /// </summary>
    internal enum SpecialMode
    {
        None,
        CoinFlip,
        TinyBullets,
        BigBullets,
        HyperJump,
        HeavyBoots,
        StatLottery,
        GravityFlip,
        GlassOverdrive,
        TankMode,
        ChaosGift,
        VampBurst,
        MomentumRush,
        AmmoForge,
        PhaseStep,
        Reversal,
        RicochetDance,
        BerserkerCore,
        SniperStance,
        CloseQuarters,
        BlinkStep,
        Overclock,
        FrostCore,
        InfernalTrade,
        AeroGlass,
        AnchorHeart,
        DiceAmmo,
        TwinPulse,
        LastStand,
        FeatherFall,
        IronSkin,
        BloodTax,
        TurboBlock,
        StaticCharge,
        LongGame,
        WildMagic,
        QuantumFlux,
        ProbabilityStorm,
        RealityWarp,
        LuckyDraw,
        ChaoticMerge,
        OverdriveLottery,
        QuantumTangle,
        VortexSwap,
        InfinityStone,
        PrimalChaosShift,
        RocketFuse,
        BlastCore,
        WallPiercer,
        GhostRounds,
        RicochetEngine,
        PinballShells,
        PortalShot,
        BunkerBuster,
        ScatterMissiles,
        PhaseRocket,
        DrillRounds,
        SiegePayload,
        ShrapnelBurst,
        MeteorShells,
        EchoWarp,
        AegisField,
        ShockRing,
        ReloadCache,
        MedicPulse,
        WarpStepBlock,
        GravityBubble,
        MirrorShell,
        GhostScreen,
        SiegeReserve,
        ShrapnelGuard,
        OverhealDrive,
        NovaBrake,
        ForceWall,
        RicochetWard,
        PhaseBattery,
        /// <summary>
        /// The Reroll members sit together at the end, with values 76 through 85. Inserting a
        /// member anywhere above them shifts every later value by one, which changes any mode that
        /// is stored or compared as an integer. Appending after RerollAllOthers keeps the existing
        /// values.
        /// </summary>
        RerollSomeAllPlayers,
        RerollSomeOwnCards,
        RerollAllOwnCards,
        RerollAllPlayersCards,
        RerollHalfOwnCards,
        RerollHalfAllPlayers,
        RerollOneEachPlayer,
        RerollTwoOwnCards,
        RerollTwoEachPlayer,
        RerollAllOthers,
    }
}
