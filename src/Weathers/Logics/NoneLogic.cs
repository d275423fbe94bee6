/*
 * No-effect weather that keeps every WeatherLogic default; the factory's fallback for unlisted
 * values.
 */
namespace CCGCommonEntities.Weathers.Logics
{
    class NoneLogic : WeatherLogic
    {
    }
}
