/*
 * Turns a minion whose card face is druid into a night form and back again. The day and night
 * hooks, and their on-spawn versions, route into two helpers. Each helper passes a ShapeShift
 * change and then attack and health changes to AddChange. The night form doubles attack and
 * current and maximum health, and the day form halves them. Spawning by day emits nothing, so only
 * the OnDay hook reverts.
 */
using CCGCommonEntities.Weathers;
using System;

namespace CCGCommonEntities.Bufs.Logic
{
    class ShapeShiftLogic : BufLogic
    {
        private void ShapeShiftAtNight(bool isSpawned, PlayerSide side, Minion m, int index)
        {
            if (m.Card != null)
            {
                // Face is lower-cased and trimmed, so " Druid " matches; any other face, or a null
                // Card, leaves the minion unchanged.
                switch (m.Card.Face.ToLower().Trim())
                {
                    //Реинкарнация друида фея-трава
                    case "druid":
                        AddChange(new StateChange() { ChangeType = StateChangeType.ShapeShift, Side = side, Index = index, SVal = "Trenant", Amount = 20 });
                        // Doubling example: attack 3 and health 5 of 5 become attack 6 and health
                        // 10 of 10.
                        AddChange(new StateChange() { ChangeType = StateChangeType.MinionAttackChange, Side = side, Index = index, Value = m.Attack * 2, Amount = 1 });
                        AddChange(new StateChange() { ChangeType = StateChangeType.MinionHealthChange, Side = side, Index = index, Value = m.Live * 2, Amount = m.SettingsLive * 2 });
                        break;
                }
            }
        }
        private void ShapeShiftAtDay(bool isSpawned, PlayerSide side, Minion m, int index)
        {
            if (m.Card != null)
            {
                switch (m.Card.Face.ToLower().Trim())
                {
                    //Фея-трава в день превращается в друида
                    case "druid":
                        // On a spawn by day nothing is emitted, and the night form's Amount of 20
                        // is mirrored here by -20.
                        if (!isSpawned)
                        {
                            AddChange(new StateChange() { ChangeType = StateChangeType.ShapeShift, Side = side, Index = index, SVal = "Druid", Amount = -20 });
                            AddChange(new StateChange() { ChangeType = StateChangeType.MinionAttackChange, Side = side, Index = index, Value = m.Attack / 2, Amount = 3 });
                            // Health rounds up while attack rounds down: health 7 becomes 4 and
                            // attack 5 becomes 2, so a living minion keeps at least 1 health.
                            AddChange(new StateChange() { ChangeType = StateChangeType.MinionHealthChange, Side = side, Index = index, Value = (m.Live + 1) / 2, Amount = m.SettingsLive / 2 });
                        }
                        break;
                }
            }
        }

        internal override void OnSpawnAtDay(PlayerSide side, Minion m, int index)
        {
            ShapeShiftAtDay(true, side, m, index);
        }
        internal override void OnDay(PlayerSide side, Minion m, int index)
        {
            ShapeShiftAtDay(false, side, m, index);
        }
        internal override void OnSpawnAtNight(PlayerSide side, Minion m, int index)
        {
            ShapeShiftAtNight(true, side, m, index);
        }
        internal override void OnNight(PlayerSide side, Minion m, int index)
        {
            ShapeShiftAtNight(false, side, m, index);
        }
    }
}
