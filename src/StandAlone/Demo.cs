/*
 * Builds two fixed starting States for standalone games. Both give each side 20 life (also the
 * maximum), 4 mana, daytime and Bottom to move. Each side gets six empty minion slots and empty
 * hands, stacks and graves. The two states differ only in their deck cards; Weather,
 * WeatherRounds, WaveId and Winner are left at their defaults.
 */
using System.Collections.Generic;

namespace CCGCommonEntities.StandAlone
{
    public static class Demo
    {
        /// <summary>
        /// Bottom's deck is a Ninja and a Spearmen, Top's a Robber and a Priest. All four cards
        /// have Attack 1 and Live 6, and only the Priest starts with a buf, Heal.
        /// </summary>
        public static State CreateHealersDeck()
        {
            // The six nulls in each minion list are the board slots. Player.GetSpawnIndex returns
            // the first null, so a list with fewer entries gives fewer places to spawn.
            return new State()
            {
                GameOver = false,
                TopLive = 20,
                BottomLive = 20,
                TopMaxLive = 20,
                BottomMaxLive = 20,
                TopMana = 4,
                BottomMana = 4,
                DayLight = DayLightState.Day,
                Turn = PlayerSide.Bottom,
                TopStack = new List<Minion>(),
                BottomStack = new List<Minion>(),
                TopMinions = new List<Minion>()
                {
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                },
                BottomMinions = new List<Minion>()
                {
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                },
                BottomDeck = new List<Card>()
                {
                    new Card()
                    {
                        // Ids are unique across both decks: 1 and 2 for Bottom, 7 and 8 for Top.
                        // This matters because State.FindCard returns the first card it meets with
                        // a given Id across all hands, decks and graves.
                        Id = 1,
                        Face = "Ninja",
                        Cost = 3,
                        Generation = 5,
                        Attack = 1,
                        Live = 6
                    },
                    new Card()
                    {
                        Id = 2,
                        Face = "Spearmen",
                        Cost = 4,
                        Generation = 1,
                        Attack = 1,
                        Live = 6
                    }
                },
                TopDeck = new List<Card>()
                {
                    new Card()
                    {
                        Id = 7,
                        Face = "Robber",
                        Cost = 4,
                        Generation = 1,
                        Attack = 1,
                        Live = 6
                    },
                    new Card()
                    {
                        Id = 8,
                        Face = "Priest",
                        Cost = 4,
                        Generation = 1,
                        Attack = 1,
                        Live = 6,
                        Bufs = new List<Buf>()
                        {
                            Buf.Heal
                        }
                    }
                },
                TopHand = new List<Card>(),
                BottomHand = new List<Card>(),
                TopGrave = new List<Card>(),
                BottomGrave = new List<Card>()
            };
        }

        /// <summary>
        /// Bottom gets three cards: a Ninja with Attack 4 and Live 1, and two Spearmen with Attack
        /// 2 and Live 6. Top gets a Robber and a Priest, both with Attack 2, Live 6 and no bufs.
        /// </summary>
        public static State Create4SpearsDeck()
        {
            return new State()
            {
                GameOver = false,
                TopLive = 20,
                BottomLive = 20,
                TopMaxLive = 20,
                BottomMaxLive = 20,
                TopMana = 4,
                BottomMana = 4,
                DayLight = DayLightState.Day,
                Turn = PlayerSide.Bottom,
                TopStack = new List<Minion>(),
                BottomStack = new List<Minion>(),
                TopMinions = new List<Minion>()
                {
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                },
                BottomMinions = new List<Minion>()
                {
                    null,
                    null,
                    null,
                    null,
                    null,
                    null
                },
                BottomDeck = new List<Card>()
                {
                    new Card()
                    {
                        // The Ninja costs 3 and every other card 4. With the starting mana of 4,
                        // either side can afford any one of its cards but not two.
                        Id = 1,
                        Face = "Ninja",
                        Cost = 3,
                        Generation = 5,
                        Attack = 4,
                        Live = 1
                    },
                    new Card()
                    {
                        Id = 2,
                        Face = "Spearmen",
                        Cost = 4,
                        Generation = 1,
                        Attack = 2,
                        Live = 6
                    },
                    new Card()
                    {
                        Id = 3,
                        Face = "Spearmen",
                        Cost = 4,
                        Generation = 1,
                        Attack = 2,
                        Live = 6
                    }
                },
                TopDeck = new List<Card>()
                {
                    new Card()
                    {
                        Id = 7,
                        Face = "Robber",
                        Cost = 4,
                        Generation = 1,
                        Attack = 2,
                        Live = 6
                    },
                    new Card()
                    {
                        Id = 8,
                        Face = "Priest",
                        Cost = 4,
                        Generation = 1,
                        Attack = 2,
                        Live = 6
                    }
                },
                TopHand = new List<Card>(),
                BottomHand = new List<Card>(),
                TopGrave = new List<Card>(),
                BottomGrave = new List<Card>()
            };
        }
    }
}
