/*
 * Weather that sets HealingBonus to 1, which HealingPotionMagic adds to its heal.
 */
namespace CCGCommonEntities.Weathers.Logics
{
    public class HealingRainLogic : WeatherLogic
    {
        internal override int HealingBonus
        {
            get
            {
                return 1;
            }
        }
    }
}
