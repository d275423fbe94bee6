using System;
using System.Linq;

namespace CCGCommonEntities.AI
{
    public class RandomLogic:Logic
    {
        public RandomLogic(State state)
            : base(state)
        {

        }
        /// <summary>
        /// Plays at most one random affordable card per call and returns itself so calls can be
        /// chained. Ends the turn when nothing is affordable, when the card is refused, or when mana
        /// left after playing is below 4.
        /// </summary>
        public RandomLogic RandomMove()
        {
            var p = GetCurrentPlayer();

            var mana = p.Mana;

            // Ordering by a fresh Guid shuffles the affordable cards; FirstOrDefault yields null
            // when none cost at most the current mana.
            var card = p.Hand.Where(c => c.Cost <= mana).OrderBy(c => Guid.NewGuid()).FirstOrDefault();
            if (card == null)
            {
                EndTurn();
                return this;
            }

            // Passes a null target, so a card whose logic requires a target may be rejected by
            // PlayCard, as is a minion card on a full board.
            PlayCard(card, null);
            mana = p.Mana;
            if (mana < 4 || p.Hand.Contains(card))
            {
                EndTurn();
                return this;
            }
            return this;
        }

    }
}
