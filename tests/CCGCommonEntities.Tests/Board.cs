using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CCGCommonEntities.Tests
{
    /// <summary>
    /// Starting states for the tests: six empty slots a side, as the demo decks have, 20 life and
    /// 10 mana, and three dear cards in each deck so that no side runs out of cards.
    /// </summary>
    internal static class Board
    {
        internal const PlayerSide Top = PlayerSide.Top;
        internal const PlayerSide Bottom = PlayerSide.Bottom;
        private static int nextId = 100;

        internal static Logic NewGame(PlayerSide turn = Bottom, DayLightState dayLight = DayLightState.Day)
        {
            return new Logic(new State()
            {
                TopLive = 20,
                BottomLive = 20,
                TopMaxLive = 20,
                BottomMaxLive = 20,
                TopMana = 10,
                BottomMana = 10,
                DayLight = dayLight,
                Turn = turn,
                TopMinions = new List<Minion>() { null, null, null, null, null, null },
                BottomMinions = new List<Minion>() { null, null, null, null, null, null },
                TopStack = new List<Minion>(),
                BottomStack = new List<Minion>(),
                TopHand = new List<Card>(),
                BottomHand = new List<Card>(),
                TopDeck = Enumerable.Range(0, 3).Select(i => Card(0, 1, 99)).ToList(),
                BottomDeck = Enumerable.Range(0, 3).Select(i => Card(0, 1, 99)).ToList(),
                TopGrave = new List<Card>(),
                BottomGrave = new List<Card>()
            });
        }

        /// <summary>
        /// A human minion card with a physical attack, costing 1 unless a cost is given.
        /// </summary>
        internal static Card Card(int attack, int live, int cost = 1, params Buf[] bufs)
        {
            return new Card()
            {
                Id = Interlocked.Increment(ref nextId),
                Face = "Soldier",
                Cost = cost,
                Attack = attack,
                Live = live,
                AttackType = AttackType.Physical,
                CardType = CardType.Human,
                Bufs = bufs.Length == 0 ? null : bufs.ToList()
            };
        }

        internal static Card Minion(int attack, int live, params Buf[] bufs)
        {
            return Card(attack, live, 1, bufs);
        }

        internal static Card Typed(Card card, AttackType attackType, CardType cardType = CardType.Human)
        {
            card.AttackType = attackType;
            card.CardType = cardType;
            return card;
        }

        /// <summary>
        /// Puts the card's minion into a slot through a Spawn change, the way the game builds it,
        /// without recording the change.
        /// </summary>
        internal static Minion Place(Logic logic, PlayerSide side, int index, Card card)
        {
            logic.ApplyChange(new StateChange() { ChangeType = StateChangeType.Spawn, Side = side, Value = index, Minion = new Minion() { Card = card } });
            return Slots(logic, side)[index];
        }

        internal static Card InHand(Logic logic, Card card)
        {
            (logic.State.Turn == PlayerSide.Top ? logic.State.TopHand : logic.State.BottomHand).Add(card);
            return card;
        }

        internal static List<Minion> Slots(Logic logic, PlayerSide side)
        {
            return side == PlayerSide.Top ? logic.State.TopMinions : logic.State.BottomMinions;
        }

        internal static IEnumerable<int> Ids(IEnumerable<Card> cards)
        {
            return cards.Select(c => c.Id);
        }

        /// <summary>
        /// Everything that the recorded changes carry, as one string to compare.
        /// </summary>
        internal static string Snapshot(State s)
        {
            var minions = string.Join(";", s.TopMinions.Concat(s.BottomMinions).Concat(s.TopStack).Concat(s.BottomStack)
                .Select(m => m == null ? "-" : m.Card.Id + ":" + m.Attack + "/" + m.Live + "/" + m.SettingsLive + string.Join(",", m.Bufs ?? new List<Buf>())));
            var cards = string.Join(";", new[] { s.TopHand, s.BottomHand, s.TopDeck, s.BottomDeck, s.TopGrave, s.BottomGrave }.Select(l => string.Join(",", Ids(l))));
            return string.Join("|", s, s.Turn, s.DayLight, s.Weather, s.WeatherRounds, s.GameOver, s.Winner, minions, cards);
        }
    }
}
