/*
 * The two sides are numbered from 1, so a zero default is neither Top nor Bottom.
 */
using System;

namespace CCGCommonEntities
{
    [Serializable]
    public enum PlayerSide
    {
        Top = 1,
        Bottom = 2
    }
}
