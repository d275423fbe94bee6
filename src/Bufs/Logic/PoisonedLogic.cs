/*
 * At the start of its owner's turn, a poisoned minion without the Immune buff emits a
 * MinionPoisoned change and then takes 1 Poison damage.
 */
using CCGCommonEntities.Weathers;
using System;
using System.Linq;

namespace CCGCommonEntities.Bufs.Logic
{
    class PoisonedLogic : BufLogic
    {
        internal override void OnMyStartTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            //immunity
            if (m.Bufs != null && m.Bufs.Contains(Buf.Immune))
                return;
            AddChange(new StateChange() { ChangeType = StateChangeType.MinionPoisoned, Side = side, Index = index });
            DamageMinion(AttackType.Poison, 1, side, index, false, false);
        }
    }
}
