/*
 * Heals a minion on the caster's own side by the card's Attack plus the weather's HealingBonus,
 * capped so Live does not pass SettingsLive.
 */
namespace CCGCommonEntities.Magic.Logics
{
    using CCGCommonEntities.Magic.Base;
    public class HealingPotionMagic : TargetableMagic
    {
        public override void Execute(Card card, int index)
        {
            var minions = State.Turn == PlayerSide.Top ? State.TopMinions : State.BottomMinions;

            var m = minions[index];
            var heal = card.Attack + WeatherLogic.HealingBonus;

            // Example: Attack 3 plus bonus 2 on a minion at 7 of 10 would reach 12. The heal drops
            // to 3, giving Value 10 and Amount 3.
            if (heal + m.Live > m.SettingsLive)
            {
                heal = m.SettingsLive - m.Live;
            }
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.MinionHeal,
                Side = State.Turn,
                Value = m.Live + heal,
                Amount = heal,
                Index = index
            });
        }
    }
}
