/*
 * Heals the minion at the given side and index by the damage it deals, capped at its SettingsLive
 * maximum.
 */
using CCGCommonEntities.Weathers;
using System;

namespace CCGCommonEntities.Bufs.Logic
{
    class VampireLogic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            Player player = GetPlayer(side);

            Minion vampire = player.Minions[index];
            // Example: Live 3, SettingsLive 6, damage 5 gives a gap of 3, so healing is 3 and
            // Value becomes 6.
            int diff = vampire.SettingsLive - vampire.Live;
            int healing = damage;
            if (healing > diff)
                healing = diff;

            // Unlike the regenerate buffs, this change is emitted even when healing is 0; Amount
            // repeats the unchanged maximum.
            AddChange(new StateChange() { ChangeType = StateChangeType.MinionHealthChange, Side = side, Index = index, Value = vampire.Live + healing, Amount = vampire.SettingsLive });
        }
    }
}
