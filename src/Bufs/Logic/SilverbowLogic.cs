/*
 * Against an Undead defender, emits a OneShot change on the defender's side and returns
 * int.MaxValue as the attack; any other defender keeps the unmodified attack.
 */
using CCGCommonEntities.Weathers;
using System;

namespace CCGCommonEntities.Bufs.Logic
{
    class SilverbowLogic : BufLogic
    {
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender.CardType == CardType.Undead)
            {
                // The change targets the defender, so its side is the attacker's opposite, at
                // defenderIndex.
                AddChange(new StateChange() { Side = attackerSide.Other(), ChangeType = StateChangeType.OneShot, Index = defenderIndex });
                return int.MaxValue;
            }
            return initialAttack;
        }
    }
}
