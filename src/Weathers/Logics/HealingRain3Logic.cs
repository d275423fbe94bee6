/*
 * Weather that sets HealingBonus to 3, which HealingPotionMagic adds to its heal.
 */
namespace CCGCommonEntities.Weathers.Logics
{
    public class HealingRain3Logic : WeatherLogic
    {
        internal override int HealingBonus
        {
            get
            {
                return 3;
            }
        }
    }
}
