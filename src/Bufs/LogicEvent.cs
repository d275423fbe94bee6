/*
 * Turn and daylight events, with StartTurn as the zero default.
 */
namespace CCGCommonEntities.Bufs
{
    public enum LogicEvent
    {
        StartTurn = 0,
        BeforeEndTurn = 1,
        OnDay = 2,
        OnNight = 3
    }
}
