/*
 * On activation, records a WeatherActivation change carrying the current weather, then deals 2
 * meteor damage to every occupied slot. All Top slots are processed first, then all Bottom slots,
 * each from index 0 upward.
 */
using System;
using System.Linq;

namespace CCGCommonEntities.Weathers.Logics
{
    class MeteorShower2Logic : WeatherLogic
    {
        internal override void Activate()
        {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.WeatherActivation,
                Value = (int)State.Weather
            });
            for (var i = 0; i < Const.MAX_MINIONS; i++)
            {
                // Indexes at or past the list's Count are skipped, so a board list shorter than
                // Const.MAX_MINIONS is read only as far as it goes.
                if (i >= State.TopMinions.Count)
                    continue;
                var m = State.TopMinions[i];
                if (m == null)
                    continue;
                DamageMinion(AttackType.Meteor, 2, PlayerSide.Top, i, false, false, 1000, null, null);
            }
            for (var i = 0; i < Const.MAX_MINIONS; i++)
            {
                if (i >= State.BottomMinions.Count)
                    continue;
                var m = State.BottomMinions[i];
                if (m == null)
                    continue;
                DamageMinion(AttackType.Meteor, 2, PlayerSide.Bottom, i, false, false, 1000, null, null);
            }
        }
    }
}
