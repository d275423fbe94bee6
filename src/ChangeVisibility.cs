/*
 * Stored as a byte; Both is zero, so an unset value is Both.
 */
using System;

namespace CCGCommonEntities
{
    [Serializable]
    public enum ChangeVisibility : byte
    {
        Both = 0,
        Top = 1,
        Bottom = 2
    }
}
