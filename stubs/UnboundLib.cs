// Stand-in for UnboundLib, the card library (not served as a package): a working replacement of
// the part the mod uses, written from the mod's calls. A custom card says what it is through the
// Get methods, and BuildCard makes it into a game card and hands it to the game's card pool.
using System;
using System.Linq;
using UnityEngine;

namespace UnboundLib.Cards
{
    public abstract class CustomCard : MonoBehaviour
    {
        protected abstract string GetTitle();

        protected abstract string GetDescription();

        protected abstract CardInfo.Rarity GetRarity();

        protected abstract CardThemeColor.CardThemeColorType GetTheme();

        protected abstract GameObject GetCardArt();

        protected virtual GameObject GetCardBase()
        {
            return null;
        }

        protected abstract CardInfoStat[] GetStats();

        public virtual bool GetEnabled()
        {
            return true;
        }

        public abstract string GetModName();

        public virtual void SetupCard(CardInfo cardInfo, Gun gun, ApplyCardStats cardStats, CharacterStatModifiers statModifiers, Block block)
        {
        }

        public abstract void OnAddCard(Player player, Gun gun, GunAmmo gunAmmo, CharacterData data, HealthHandler health, Gravity gravity, Block block, CharacterStatModifiers characterStats);

        /// <summary>
        /// Makes the card object with its game components, fills its CardInfo from the card, runs
        /// the card's setup and, when the card is enabled, adds it to the pool the game draws from.
        /// </summary>
        public static void BuildCard<T>() where T : CustomCard, new()
        {
            var cardObject = new GameObject(typeof(T).Name);
            var cardInfo = cardObject.AddComponent<CardInfo>();
            var gun = cardObject.AddComponent<Gun>();
            var cardStats = cardObject.AddComponent<ApplyCardStats>();
            var statModifiers = cardObject.AddComponent<CharacterStatModifiers>();
            var block = cardObject.AddComponent<Block>();
            var card = cardObject.AddComponent<T>();

            cardInfo.cardName = card.GetTitle();
            cardInfo.cardDescription = card.GetDescription();
            cardInfo.rarity = card.GetRarity();
            cardInfo.colorTheme = card.GetTheme();
            cardInfo.cardStats = card.GetStats();
            cardInfo.cardArt = card.GetCardArt();
            cardInfo.cardBase = card.GetCardBase();
            card.SetupCard(cardInfo, gun, cardStats, statModifiers, block);

            if (card.GetEnabled())
            {
                CardChoice.instance.cards = CardChoice.instance.cards.Concat(new[] { cardInfo }).ToArray();
            }
        }
    }
}
