/*
 * Day and Night start at 1, so a zero default names neither.
 */
using System;

namespace CCGCommonEntities
{
    [Serializable]
    public enum DayLightState
    {
        Day = 1,
        Night = 2
    }
}
