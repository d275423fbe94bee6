/*
 * Heals the minion by 2 plus the weather's HealingBonus at the start of its owner's turn, never
 * beyond its SettingsLive maximum.
 */
using CCGCommonEntities.Weathers;
using System;

namespace CCGCommonEntities.Bufs.Logic
{
    class Regenerate2Logic : BufLogic
    {
        internal override void OnMyStartTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            int healing = 2 + wl.HealingBonus;
            // Clamp example: bonus 0, Live 4, SettingsLive 5 gives 2 + 4 > 5, so healing drops to
            // 1.
            if (healing + m.Live > m.SettingsLive)
            {
                healing = m.SettingsLive - m.Live;
            }
            // A minion already at full health, or a negative weather bonus, gives 0 or less, and
            // no change is emitted.
            if (healing > 0)
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.MinionHeal, Side = side, Value = m.Live + healing, Amount = healing, Index = index, IndexBy = -1 });
            }
        }
    }
}
