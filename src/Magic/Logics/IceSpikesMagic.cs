/*
 * Plays a wall animation with Index -1, then damages every occupied slot on the opponent's side by
 * the card's Attack. Minions carrying the Flying buf are skipped.
 */
namespace CCGCommonEntities.Magic.Logics
{
    using CCGCommonEntities.Magic.Base;
    using System.Linq;
    public class IceSpikesMagic : NoneTargetableMagic
    {
        public override void Execute(Card card)
        {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.MagicAnimation,
                Value = (int)card.Magic,
                Side = State.Turn,
                SVal = "IceWall",
                Index = -1,
                Value2 = 1000
            });
            var minions = State.Turn == PlayerSide.Top ? State.BottomMinions : State.TopMinions;
            // Walks the slots from index 5 down to 0, so the highest index is hit first. Empty
            // slots are passed over before the Bufs check.
            for (var i = 5; i >= 0; i--)
            {
                if (minions[i] == null)
                    continue;
                if (minions[i].Bufs != null && minions[i].Bufs.Contains(Buf.Flying))
                    continue;

                DamageMinion(AttackType.Magic, card.Attack, GetOpositePlayer(State.Turn).Side, i, false, false, 2, null, null);
            }
        }
    }
}
