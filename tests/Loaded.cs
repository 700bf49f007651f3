using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Example;
using RoundsCardRerollMod;
using UnboundLib.Cards;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Loads the plug-in once for all tests, as the host does: the game is set up, the plug-in
    /// waits 600 frames with no card templates, the game's cards load, and it finishes starting.
    /// </summary>
    public static class Loaded
    {
        public static readonly MonoBehaviour Plugin;
        public static readonly string LogWhileWaiting;
        public static readonly string LogOnceReady;
        public static readonly int FramesWaited;

        /// <summary>
        /// The art of a card built before the templates were found.
        /// </summary>
        public static readonly GameObject EarlyArt;

        static Loaded()
        {
            Host.SetUpGame();
            Plugin = Host.AddPlugin();
            var start = Host.Start(Plugin);
            var frames = 0;
            LogWhileWaiting = Logged(() => frames = Host.RunFrames(start, 600));
            FramesWaited = frames;
            CustomCard.BuildCard<Card007>();
            EarlyArt = CardChoice.instance.cards[0].cardArt;
            Host.LoadGameCards("Quick Shot", "Steady Aim", "Thick Skin");
            LogOnceReady = Logged(() => Host.RunFrames(start, 10));
        }

        public static string Logged(Action action)
        {
            var output = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
            }

            return writer.ToString();
        }
    }

    /// <summary>
    /// A test that runs with the plug-in loaded. The players it makes are dead once it ends, so no
    /// later test finds them among the living.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly List<Player> _players = new List<Player>();

        protected GameTest()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Loaded).TypeHandle);
        }

        protected Player MakePlayer(int team, float x = 0f, params int[] cards)
        {
            var player = Host.MakePlayer(_players.Count, team, new Vector3(x, 0f, 0f));
            foreach (var number in cards)
            {
                player.data.currentCards.Add(Host.FindCard(number));
            }

            _players.Add(player);
            return player;
        }

        public void Dispose()
        {
            _players.ForEach(player => player.data.dead = true);
        }
    }
}
