/*
 * Gives a block buf to a minion on the side whose turn it is. It does nothing if the slot is empty
 * or the minion already has that exact buf.
 */
using System;

namespace CCGCommonEntities.Artefacts.Logics
{
    using Artefacts.Base;
    public class ShieldArtefact : TargetableArtefact
    {
        public override void Execute(Card card, int index)
        {
            var minions = State.Turn == PlayerSide.Top ? State.TopMinions : State.BottomMinions;
            var m = minions[index];
            if (m == null)
                return;

            // The card's Attack picks the level: 2 gives Block2, 3 gives Block3, and any other
            // value keeps Block.
            var b = Buf.Block;
            if (card.Attack == 2)
                b = Buf.Block2;
            else if (card.Attack == 3)
                b = Buf.Block3;

            if (m.Bufs == null || !m.Bufs.Contains(b))
            {
                AddChange(new StateChange()
                {
                    ChangeType = StateChangeType.BufAdd,
                    Side = State.Turn,
                    Value = (int)b,
                    Index = index
                });
            }
        }
    }
}
