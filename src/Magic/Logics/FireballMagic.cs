/*
 * Queues a fireball animation, then deals fire damage equal to the card's Attack to the chosen
 * slot on the opponent's side. Each neighbouring slot takes half that damage, rounded down. All
 * three hits share one animation id.
 */
using System;

namespace CCGCommonEntities.Magic.Logics
{
    using CCGCommonEntities.Magic.Base;
    public class FireballMagic : TargetableMagic
    {
        public override void Execute(Card card, int index)
        {
            var animationId = Guid.NewGuid().ToString().Replace("-", "");
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.MagicAnimation,
                Value = (int)card.Magic,
                Side = State.Turn,
                Index = index,
                SVal = "BigFireball",
                Amount = 1,
                Value2 = 140
            });
            // Neighbours are hit only within slots 0 to 5. For example, Attack 5 at index 0 deals
            // 2 to slot 1 and 5 to slot 0; the main target is hit last.
            if (index > 0)
            {
                DamageMinion(AttackType.Fire, card.Attack / 2, GetOpositePlayer(State.Turn).Side, index - 1, false, false, 0, null, animationId);
            }
            if (index < 5)
            {
                DamageMinion(AttackType.Fire, card.Attack / 2, GetOpositePlayer(State.Turn).Side, index + 1, false, false, 0, null, animationId);
            }
            DamageMinion(AttackType.Fire, card.Attack, GetOpositePlayer(State.Turn).Side, index, false, false, 0, null, animationId);
        }
    }
}
