using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using BepInEx;
using UnboundLib.Cards;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part: sets up the game's side and loads the plug-in as the mod loader and the
    /// engine do.
    /// </summary>
    public static class Host
    {
        public static void SetUpGame()
        {
            var game = new GameObject("Game");
            game.AddComponent<CardChoice>();
            game.AddComponent<CardBarHandler>();
        }

        /// <summary>
        /// Plain game cards with art and base, which become the pool the game draws from.
        /// </summary>
        public static void LoadGameCards(params string[] names)
        {
            CardChoice.instance.cards = names.Select(name =>
            {
                var art = new GameObject(name + " Art");
                art.AddComponent<Text>().color = new Color(1f, 1f, 1f);
                art.AddComponent<Text>().text = name;
                var card = new GameObject(name).AddComponent<CardInfo>();
                card.cardName = name;
                card.cardArt = art;
                card.cardBase = new GameObject(name + " Base");
                return card;
            }).ToArray();
        }

        public static Player MakePlayer(int playerID, int teamID, Vector3 position)
        {
            var body = new GameObject("Player " + playerID);
            body.transform.position = position;
            var player = body.AddComponent<Player>();
            var data = body.AddComponent<CharacterData>();
            var weaponHandler = body.AddComponent<WeaponHandler>();
            player.playerID = playerID;
            player.teamID = teamID;
            player.data = data;
            data.player = player;
            data.weaponHandler = weaponHandler;
            weaponHandler.gun = body.AddComponent<Gun>();
            weaponHandler.gun.gunAmmo = body.AddComponent<GunAmmo>();
            data.stats = body.AddComponent<CharacterStatModifiers>();
            data.healthHandler = body.AddComponent<HealthHandler>();
            data.playerVel = body.AddComponent<PlayerVelocity>();
            body.AddComponent<Gravity>();
            body.AddComponent<ApplyCardStats>();
            body.AddComponent<Block>().data = data;
            return player;
        }

        /// <summary>
        /// Finds the class marked [BepInPlugin] in the mod's assembly and adds it to a GameObject;
        /// its Awake runs then.
        /// </summary>
        public static MonoBehaviour AddPlugin()
        {
            var pluginType = Assembly.Load("RoundsCardRerollMod").GetTypes()
                .First(type => type.GetCustomAttribute<BepInPlugin>() != null);
            return (MonoBehaviour)typeof(GameObject).GetMethod(nameof(GameObject.AddComponent))
                .MakeGenericMethod(pluginType)
                .Invoke(new GameObject(pluginType.Name), null);
        }

        /// <summary>
        /// The plug-in's Start coroutine, as the engine starts it.
        /// </summary>
        public static IEnumerator Start(MonoBehaviour plugin)
        {
            var start = plugin.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic);
            return (IEnumerator)start.Invoke(plugin, null);
        }

        /// <summary>
        /// Steps a coroutine one frame at a time, at most the given number of frames; returns the
        /// frames it ran, and stops early when the coroutine ends.
        /// </summary>
        public static int RunFrames(IEnumerator coroutine, int frames)
        {
            var ran = 0;
            while (ran < frames && coroutine.MoveNext())
            {
                ran++;
            }

            return ran;
        }

        /// <summary>
        /// The pool's card with the number, or null.
        /// </summary>
        public static CardInfo FindCard(int number)
        {
            return CardChoice.instance.cards.FirstOrDefault(card => card.cardName.EndsWith($"#{number:000}"));
        }

        /// <summary>
        /// The number after the last '#' in the card's name, or 0 for a card without one.
        /// </summary>
        public static int Number(CardInfo card)
        {
            var name = card.cardName;
            return int.TryParse(name.Substring(name.LastIndexOf('#') + 1), out var number) ? number : 0;
        }

        /// <summary>
        /// The player takes the card as the game does: it joins the player's cards, then the
        /// card's OnAddCard runs with the player's components.
        /// </summary>
        public static void Take(Player player, CardInfo card)
        {
            var data = player.data;
            var gun = data.weaponHandler.gun;
            data.currentCards.Add(card);
            card.GetComponent<CustomCard>().OnAddCard(player, gun, gun.gunAmmo, data, data.healthHandler,
                player.GetComponent<Gravity>(), player.GetComponent<Block>(), data.stats);
        }
    }
}
