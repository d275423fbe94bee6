/*
 * Weather effects with None as zero; tiers share a suffix but are not grouped by value, for
 * example MeteorShower3 is 10.
 */
namespace CCGCommonEntities.Weathers
{
    public enum Weather
    {
        None = 0,
        MeteorShower1 = 1,
        MeteorShower2 = 2,
        HealingRain1 = 3,
        HealingRain2 = 4,
        Halloween = 5,
        Halloween2 = 6,
        PoisonRain = 7,
        PoisonRain2 = 8,
        PoisonRain3 = 9,
        MeteorShower3 = 10,
        HealingRain3 = 11,
    }
}
