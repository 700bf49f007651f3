/*
 * Hooks the generated cards into the game as a BepInEx plugin. Awake applies this assembly's
 * Harmony patches. The Start coroutine then polls once per frame until CardVisualFactory finds a
 * loaded CardInfo whose art and base can serve as templates. Only then does CardRegistry build
 * every type in CardTypeList through CustomCard.BuildCard<T>. CardVisualFactory keeps the
 * templates in static fields that CreateArtVariant later clones, tints and labels for each card
 * number.
 */
using System.Collections;
using System.Linq;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;
using UnboundLib.Cards;

namespace RoundsCardRerollMod
{
    /// <summary>
    /// ModId also serves as the Harmony instance id in Awake, so the patches are registered under
    /// it.
    /// </summary>
    [BepInPlugin(ModId, ModName, ModVersion)]
    public class MegaCardsPlugin : BaseUnityPlugin
    {
        public const string ModId = "com.cyratra.rounds.megacards";
        public const string ModName = "Evlevel Mega Cards";
        public const string ModVersion = "2.7.0";

        /// <summary>
        /// Unity calls Awake before Start, so the patches are in place before card registration
        /// begins.
        /// </summary>
        private void Awake()
        {
            new Harmony(ModId).PatchAll();
        }

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine. Each yield return null waits one frame,
        /// and yield break ends polling once registration has run. If templates never appear,
        /// polling continues with no limit.
        /// </summary>
        private IEnumerator Start()
        {
            Logger.LogInfo($"{ModName} loading...");

            var ticks = 0;
            // Wait for card templates to be available.
            while (true)
            {
                if (CardVisualFactory.TryInitialize(Logger))
                {
                    CardRegistry.RegisterAll(Logger);
                    yield break;
                }

                ticks++;

                // Logs on every 300th failed attempt instead of every frame.
                if (ticks % 300 == 0)
                {
                    Logger.LogInfo("Waiting for card templates...");
                }

                yield return null;
            }
        }
    }

    internal static class CardRegistry
    {
        /// <summary>
        /// This flag is set only after the whole loop. If a build throws, it stays false.
        /// </summary>
        private static bool _registered;

        public static void RegisterAll(ManualLogSource logger)
        {
            if (_registered)
            {
                return;
            }

            // Reflection finds the parameterless generic BuildCard so that the card type can be
            // supplied at run time. First throws InvalidOperationException if no such method
            // exists.
            var buildCardGeneric = typeof(CustomCard)
                .GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
                .First(m => m.Name == "BuildCard" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);

            foreach (var type in CardTypeList.All)
            {
                // A static call with no arguments, the same as BuildCard<type>(). An exception
                // thrown inside arrives wrapped in TargetInvocationException.
                buildCardGeneric.MakeGenericMethod(type).Invoke(null, null);
            }

            _registered = true;
            // The number logged is the array length of 210 entries.
            logger.LogInfo($"Registered {CardTypeList.All.Length} custom cards.");
        }
    }

    internal static class CardAvailabilityGate
    {
        public static bool IsEnabled(int index)
        {
            // True for any index.
            return true;
        }

        public static bool IsUltraRareIndex(int index)
        {
            // The inclusive range that CardSpecFactory.Create treats as block cards.
            return index >= 131 && index <= 180;
        }

        /// <summary>
        /// Reads the number after the last '#' in the card name, the ending that
        /// CardSpecFactory.Create puts on titles, so "Wild Banana #007" yields 7. Returns false
        /// with index -1 when there is no CardInfo, the name is empty, it has no '#', or '#' is the
        /// last character. A suffix that doesn't parse leaves index at 0 and returns false.
        /// </summary>
        public static bool TryGetGeneratedIndex(GameObject cardObject, out int index)
        {
            index = -1;

            // Unity's overloaded != also treats a destroyed object as null here.
            var cardInfo = cardObject != null ? cardObject.GetComponent<CardInfo>() : null;
            var cardName = cardInfo != null ? cardInfo.cardName : null;
            if (string.IsNullOrEmpty(cardName))
            {
                return false;
            }

            var splitIndex = cardName.LastIndexOf('#');
            if (splitIndex < 0 || splitIndex >= cardName.Length - 1)
            {
                return false;
            }

            var suffix = cardName.Substring(splitIndex + 1).Trim();
            return int.TryParse(suffix, out index);
        }
    }

    internal static class CardVisualFactory
    {
        /// <summary>
        /// _ready and both templates are set together once, after which they are shared by every
        /// CreateArtVariant call.
        /// </summary>
        private static bool _ready;
        private static GameObject _templateArt;
        private static GameObject _templateBase;

        /// <summary>
        /// Null until TryInitialize succeeds.
        /// </summary>
        public static GameObject CardBase => _templateBase;

        /// <summary>
        /// After the first success _ready returns at once. Before that, each call rescans every
        /// loaded CardInfo, including assets and inactive objects found by FindObjectsOfTypeAll.
        /// </summary>
        public static bool TryInitialize(ManualLogSource logger)
        {
            if (_ready)
            {
                return true;
            }

            var cards = GetAllCards();
            if (cards == null || cards.Length == 0)
            {
                return false;
            }

            // The first usable card, in whatever order the search returns, becomes the template
            // for all generated art.
            var template = cards.FirstOrDefault(c => c != null && c.cardArt != null && c.cardBase != null);
            if (template == null)
            {
                return false;
            }

            _templateArt = template.cardArt;
            _templateBase = template.cardBase;

            if (_templateArt == null || _templateBase == null)
            {
                return false;
            }

            _ready = true;
            logger.LogInfo("Card visual templates initialized.");
            return true;
        }

        /// <summary>
        /// Each call creates a new object, named with the index padded to three digits. For
        /// example, 7 gives "EvlevelArt_007".
        /// </summary>
        public static GameObject CreateArtVariant(int index)
        {
            if (!_ready || _templateArt == null)
            {
                // Before initialization this returns an empty object, such as
                // "EvlevelArtFallback007", with no art, tint or label.
                return new GameObject(string.Format("EvlevelArtFallback{0:000}", index));
            }

            // Clones the template's whole hierarchy and leaves the template itself unchanged.
            var instance = Object.Instantiate(_templateArt);
            instance.name = $"EvlevelArt_{index:000}";

            TintObject(instance, ColorFor(index));
            LabelObject(instance, index);

            return instance;
        }

        private static CardInfo[] GetAllCards()
        {
            var loaded = Resources.FindObjectsOfTypeAll<CardInfo>();
            // Returns an empty array instead of null, so the caller's length check covers the
            // no-result case.
            return loaded != null && loaded.Length > 0 ? loaded : System.Array.Empty<CardInfo>();
        }

        private static Color ColorFor(int index)
        {
            // The hue repeats every 100 numbers, so 7 and 107 both give 0.07. Saturation 0.35 at
            // full value gives pale colours; hue 0 is (1, 0.65, 0.65).
            var hue = (index % 100) / 100f;
            return Color.HSVToRGB(hue, 0.35f, 1f);
        }

        /// <summary>
        /// Tints every component, including ones on inactive children, that has a public read-write
        /// Color property named color. Each colour moves a quarter of the way to the tint, so white
        /// with tint (1, 0.65, 0.65) becomes (1, 0.9125, 0.9125). Alpha moves toward 1 as well.
        /// Errors from a getter or setter are swallowed, so the loop goes on.
        /// </summary>
        private static void TintObject(GameObject root, Color tint)
        {
            foreach (var component in root.GetComponentsInChildren<Component>(true))
            {
                if (component == null)
                {
                    continue;
                }

                var prop = component.GetType().GetProperty("color", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (prop == null || !prop.CanRead || !prop.CanWrite || prop.PropertyType != typeof(Color))
                {
                    continue;
                }

                try
                {
                    var current = (Color)prop.GetValue(component, null);
                    prop.SetValue(component, Color.Lerp(current, tint, 0.25f), null);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes, for example, "N-007" into the first component, in child search order, that has a
        /// public writable string text property. The break stops the loop after one success; a
        /// setter that throws moves on to the next candidate.
        /// </summary>
        private static void LabelObject(GameObject root, int index)
        {
            foreach (var component in root.GetComponentsInChildren<Component>(true))
            {
                if (component == null)
                {
                    continue;
                }

                var prop = component.GetType().GetProperty("text", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (prop == null || !prop.CanWrite || prop.PropertyType != typeof(string))
                {
                    continue;
                }

                try
                {
                    prop.SetValue(component, $"N-{index:000}", null);
                    break;
                }
                catch
                {
                    continue;
                }
            }
        }
    }

    internal static class CardTypeList
    {
        /// <summary>
        /// Card001 through Card210 in ascending order. RegisterAll builds them in this order.
        /// </summary>
        public static readonly System.Type[] All =
        {
            typeof(Card001),
            typeof(Card002),
            typeof(Card003),
            typeof(Card004),
            typeof(Card005),
            typeof(Card006),
            typeof(Card007),
            typeof(Card008),
            typeof(Card009),
            typeof(Card010),
            typeof(Card011),
            typeof(Card012),
            typeof(Card013),
            typeof(Card014),
            typeof(Card015),
            typeof(Card016),
            typeof(Card017),
            typeof(Card018),
            typeof(Card019),
            typeof(Card020),
            typeof(Card021),
            typeof(Card022),
            typeof(Card023),
            typeof(Card024),
            typeof(Card025),
            typeof(Card026),
            typeof(Card027),
            typeof(Card028),
            typeof(Card029),
            typeof(Card030),
            typeof(Card031),
            typeof(Card032),
            typeof(Card033),
            typeof(Card034),
            typeof(Card035),
            typeof(Card036),
            typeof(Card037),
            typeof(Card038),
            typeof(Card039),
            typeof(Card040),
            typeof(Card041),
            typeof(Card042),
            typeof(Card043),
            typeof(Card044),
            typeof(Card045),
            typeof(Card046),
            typeof(Card047),
            typeof(Card048),
            typeof(Card049),
            typeof(Card050),
            typeof(Card051),
            typeof(Card052),
            typeof(Card053),
            typeof(Card054),
            typeof(Card055),
            typeof(Card056),
            typeof(Card057),
            typeof(Card058),
            typeof(Card059),
            typeof(Card060),
            typeof(Card061),
            typeof(Card062),
            typeof(Card063),
            typeof(Card064),
            typeof(Card065),
            typeof(Card066),
            typeof(Card067),
            typeof(Card068),
            typeof(Card069),
            typeof(Card070),
            typeof(Card071),
            typeof(Card072),
            typeof(Card073),
            typeof(Card074),
            typeof(Card075),
            typeof(Card076),
            typeof(Card077),
            typeof(Card078),
            typeof(Card079),
            typeof(Card080),
            typeof(Card081),
            typeof(Card082),
            typeof(Card083),
            typeof(Card084),
            typeof(Card085),
            typeof(Card086),
            typeof(Card087),
            typeof(Card088),
            typeof(Card089),
            typeof(Card090),
            typeof(Card091),
            typeof(Card092),
            typeof(Card093),
            typeof(Card094),
            typeof(Card095),
            typeof(Card096),
            typeof(Card097),
            typeof(Card098),
            typeof(Card099),
            typeof(Card100),
            typeof(Card101),
            typeof(Card102),
            typeof(Card103),
            typeof(Card104),
            typeof(Card105),
            typeof(Card106),
            typeof(Card107),
            typeof(Card108),
            typeof(Card109),
            typeof(Card110),
            typeof(Card111),
            typeof(Card112),
            typeof(Card113),
            typeof(Card114),
            typeof(Card115),
            typeof(Card116),
            typeof(Card117),
            typeof(Card118),
            typeof(Card119),
            typeof(Card120),
            typeof(Card121),
            typeof(Card122),
            typeof(Card123),
            typeof(Card124),
            typeof(Card125),
            typeof(Card126),
            typeof(Card127),
            typeof(Card128),
            typeof(Card129),
            typeof(Card130),
            typeof(Card131),
            typeof(Card132),
            typeof(Card133),
            typeof(Card134),
            typeof(Card135),
            typeof(Card136),
            typeof(Card137),
            typeof(Card138),
            typeof(Card139),
            typeof(Card140),
            typeof(Card141),
            typeof(Card142),
            typeof(Card143),
            typeof(Card144),
            typeof(Card145),
            typeof(Card146),
            typeof(Card147),
            typeof(Card148),
            typeof(Card149),
            typeof(Card150),
            typeof(Card151),
            typeof(Card152),
            typeof(Card153),
            typeof(Card154),
            typeof(Card155),
            typeof(Card156),
            typeof(Card157),
            typeof(Card158),
            typeof(Card159),
            typeof(Card160),
            typeof(Card161),
            typeof(Card162),
            typeof(Card163),
            typeof(Card164),
            typeof(Card165),
            typeof(Card166),
            typeof(Card167),
            typeof(Card168),
            typeof(Card169),
            typeof(Card170),
            typeof(Card171),
            typeof(Card172),
            typeof(Card173),
            typeof(Card174),
            typeof(Card175),
            typeof(Card176),
            typeof(Card177),
            typeof(Card178),
            typeof(Card179),
            typeof(Card180),
            typeof(Card181),
            typeof(Card182),
            typeof(Card183),
            typeof(Card184),
            typeof(Card185),
            typeof(Card186),
            typeof(Card187),
            typeof(Card188),
            typeof(Card189),
            typeof(Card190),
            typeof(Card191),
            typeof(Card192),
            typeof(Card193),
            typeof(Card194),
            typeof(Card195),
            typeof(Card196),
            typeof(Card197),
            typeof(Card198),
            typeof(Card199),
            typeof(Card200),
            typeof(Card201),
            typeof(Card202),
            typeof(Card203),
            typeof(Card204),
            typeof(Card205),
            typeof(Card206),
            typeof(Card207),
            typeof(Card208),
            typeof(Card209),
            typeof(Card210)
        };
    }
}
