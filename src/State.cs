/*
 * Holds a whole match as public serializable fields, with a Top and a Bottom copy of each per-side
 * value. Player views read and write these by side. Card lookups scan the per-side lists in a
 * fixed order and return the first card with the given Id, or null.
 */
using System.Collections.Generic;
using CCGCommonEntities.Weathers;

namespace CCGCommonEntities
{
    [System.Serializable]
    public class State
    {
        public int WaveId;
        /// <summary>
        /// Nullable, so a match without a winner holds null here.
        /// </summary>
        public PlayerSide? Winner;
        public Weather Weather;
        public int WeatherRounds;
        public DayLightState DayLight;
        public bool GameOver;
        public PlayerSide Turn;
        public int TopLive;
        public int BottomLive;
        public int TopMaxLive;
        public int BottomMaxLive;
        public int AnimateTop = 0;
        public int AnimateBot = 0;
        public int TopMana;
        public int BottomMana;
        public int TurnNumber = 0;
        public List<Minion> TopMinions;
        public List<Minion> BottomMinions;
        public List<Minion> TopStack; //Actually stack of minions
        public List<Minion> BottomStack;//Actually stack of minions
        public List<Card> TopHand;
        public List<Card> BottomHand;
        public List<Card> TopDeck;
        public List<Card> BottomDeck;
        public List<Card> TopGrave;
        public List<Card> BottomGrave;

        /// <summary>
        /// Scans TopHand, then BottomHand, and returns null when neither holds the Id. Both lists
        /// must be non-null, or the foreach throws.
        /// </summary>
        public Card FindCardInHands(int cardId)
        {
            foreach (var c in TopHand)
            {
                if (c.Id == cardId)
                    return c;
            }
            foreach (var c in BottomHand)
            {
                if (c.Id == cardId)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Scans hands, then decks, then graves, Top before Bottom each time. All six lists must be
        /// non-null. A duplicated Id resolves to the first list in this order.
        /// </summary>
        public Card FindCard(int cardId)
        {
            foreach (var c in TopHand)
            {
                if (c.Id == cardId)
                    return c;
            }
            foreach (var c in BottomHand)
            {
                if (c.Id == cardId)
                    return c;
            }
            foreach (var c in TopDeck)
            {
                if (c.Id == cardId)
                    return c;
            }
            foreach (var c in BottomDeck)
            {
                if (c.Id == cardId)
                    return c;
            }
            foreach (var c in TopGrave)
            {
                if (c.Id == cardId)
                    return c;
            }
            foreach (var c in BottomGrave)
            {
                if (c.Id == cardId)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Wraps this State in a new Logic only to reach GetPlayer, then joins both players'
        /// strings with Top first.
        /// </summary>
        public override string ToString()
        {
            var l = new Logic(this);
            return l.GetPlayer(PlayerSide.Top) + " " + l.GetPlayer(PlayerSide.Bottom);
        }
    }
}
