/*
 * Plays a lightning animation at the chosen slot, then deals lightning damage equal to the card's
 * Attack to the opponent's minion there. The animation is queued even when that slot is empty;
 * only the damage is skipped.
 */
namespace CCGCommonEntities.Magic.Logics
{
    using CCGCommonEntities.Magic.Base;
    public class LightningMagic : TargetableMagic
    {
        public override void Execute(Card card, int index)
        {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.MagicAnimation,
                Value = (int)card.Magic,
                Side = State.Turn,
                Index = index,
                SVal = "Lightning",
                Amount = 0,
                Value2 = 2000
            });
            var minions = State.Turn == PlayerSide.Top ? State.BottomMinions : State.TopMinions;
            var m = minions[index];
            if (m != null)
            {
                DamageMinion(AttackType.Lightning, card.Attack, GetOpositePlayer(State.Turn).Side, index, false, false, 0, null, null);
            }
        }
    }
}
