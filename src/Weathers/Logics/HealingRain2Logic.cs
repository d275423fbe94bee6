/*
 * Weather that sets HealingBonus to 2, which HealingPotionMagic adds to its heal.
 */
namespace CCGCommonEntities.Weathers.Logics
{
    public class HealingRain2Logic : WeatherLogic
    {
        internal override int HealingBonus
        {
            get
            {
                return 2;
            }
        }
    }
}
