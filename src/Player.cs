/*
 * Presents one side of a shared State as a player. Each property reads or writes the Top or Bottom
 * field picked by Side, so a Player holds no game data of its own. Every change lands in the State
 * it was built with. Two Players on the same State therefore see each other's changes at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CCGCommonEntities
{
    public class Player
    {
        public PlayerSide Side { get; private set; }

        /// <summary>
        /// The shared State. The Minions and Stack setters replace the State's own list field
        /// rather than copying into it.
        /// </summary>
        private State state;

        public List<Minion> Minions
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopMinions : state.BottomMinions;
            }
            set
            {
                if (Side == PlayerSide.Top)
                    state.TopMinions = value;
                else
                    state.BottomMinions = value;
            }
        }
        public List<Minion> Stack
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopStack : state.BottomStack;
            }
            set
            {
                if (Side == PlayerSide.Top)
                    state.TopStack = value;
                else
                    state.BottomStack = value;
            }
        }

        /// <summary>
        /// Hand, Deck and Grave have no setter and return the State's own list. Adding or removing
        /// cards through them edits the State directly.
        /// </summary>
        public List<Card> Hand
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopHand : state.BottomHand;
            }
        }

        public List<Card> Deck
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopDeck : state.BottomDeck;
            }
        }

        public List<Card> Grave
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopGrave : state.BottomGrave;
            }
        }

        public int Mana
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopMana : state.BottomMana;
            }
            set
            {
                if (Side == PlayerSide.Top)
                    state.TopMana = value;
                else
                    state.BottomMana = value;
            }
        }

        public int Live
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopLive : state.BottomLive;
            }
            set
            {
                if (Side == PlayerSide.Top)
                    state.TopLive = value;
                else
                    state.BottomLive = value;
            }
        }

        public int Animate
        {
            get
            {
                return Side == PlayerSide.Top ? state.AnimateTop : state.AnimateBot;
            }
            set
            {
                if (Side == PlayerSide.Top)
                    state.AnimateTop = value;
                else
                    state.AnimateBot = value;
            }
        }

        public int MaxLive
        {
            get
            {
                return Side == PlayerSide.Top ? state.TopMaxLive : state.BottomMaxLive;
            }
            set
            {
                if (Side == PlayerSide.Top)
                    state.TopMaxLive = value;
                else
                    state.BottomMaxLive = value;
            }
        }

        public Player(State state, PlayerSide side)
        {
            this.Side = side;
            this.state = state;
        }
        /// <summary>
        /// Returns the lowest index holding null, or -1 when every slot is taken or the list is
        /// empty. For example, slots [m, null, m, null, m, m] give 1.
        /// </summary>
        public int GetSpawnIndex()
        {
            for (int i = 0; i < Minions.Count; i++)
            {
                if (Minions[i] == null)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Formats as side, mana/live, then the hand's cards joined by commas from each card's
        /// ToString, e.g. "Bottom 4/20 [...]".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} {1}/{2} [{3}]", Side, Mana, Live, String.Join(",", Hand.Select(c => c.ToString()).ToArray()));
        }
    }
}
