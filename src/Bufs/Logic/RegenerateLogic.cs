/*
 * Heals the minion by 1 plus the weather's HealingBonus at the start of its owner's turn, never
 * beyond its SettingsLive maximum.
 */
using CCGCommonEntities.Weathers;
using System;

namespace CCGCommonEntities.Bufs.Logic
{
    class RegenerateLogic : BufLogic
    {
        internal override void OnMyStartTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            int healing = 1 + wl.HealingBonus;
            // Clamp example: bonus 1, Live 4, SettingsLive 5 gives 2 + 4 > 5, so healing drops to
            // 1.
            if (healing + m.Live > m.SettingsLive)
            {
                healing = m.SettingsLive - m.Live;
            }
            if (healing > 0)
            {
                // Value carries the new total health and Amount the healed points.
                AddChange(new StateChange() { ChangeType = StateChangeType.MinionHeal, Side = side, Value = m.Live + healing, Amount = healing, Index = index, IndexBy = -1 });
            }
        }
    }
}
