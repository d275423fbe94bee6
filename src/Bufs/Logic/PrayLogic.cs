/*
 * At the start of the owner's turn, emits a GenerateMana marker for the minion and then sets the
 * player's mana to one more than it is.
 */
using CCGCommonEntities.Weathers;
using System;

namespace CCGCommonEntities.Bufs.Logic
{
    class PrayLogic : BufLogic
    {
        internal override void OnMyStartTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            Player player = GetPlayer(side);
            AddChange(new StateChange() { Side = side, ChangeType = StateChangeType.GenerateMana, Index = index });
            // Value is an absolute total, not a delta: mana 3 becomes a Mana change with Value 4.
            AddChange(new StateChange() { Side = side, ChangeType = StateChangeType.Mana, Value = player.Mana + 1 });
        }
    }
}
