/*
 * Heals the minion by 3 plus the weather's HealingBonus at the start of its owner's turn, never
 * beyond its SettingsLive maximum.
 */
using CCGCommonEntities.Weathers;
using System;

namespace CCGCommonEntities.Bufs.Logic
{
    class Regenerate3Logic : BufLogic
    {
        internal override void OnMyStartTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            int healing = 3 + wl.HealingBonus;
            // Clamp example: bonus 1, Live 2, SettingsLive 5 gives 4 + 2 > 5, so healing drops to
            // 3.
            if (healing + m.Live > m.SettingsLive)
            {
                healing = m.SettingsLive - m.Live;
            }
            // At full health, or with a bonus that makes healing 0 or less, nothing is emitted.
            if (healing > 0)
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.MinionHeal, Side = side, Value = m.Live + healing, Amount = healing, Index = index, IndexBy = -1 });
            }
        }
    }
}
