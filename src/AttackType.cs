/*
 * Damage kinds carried by attacks; None is zero, and PoisonedLogic passes Poison when it deals its
 * turn-start damage.
 */
using System;

namespace CCGCommonEntities
{
    [Serializable]
    public enum AttackType
    {
        None = 0,
        Physical = 1,
        Arrow = 2,
        Magic = 3,
        DeathScythe = 4,
        Lightning = 5,
        Healing = 6,
        Meteor = 7,
        Fire = 8,
        Poison = 9,
        Siege = 10,
        HolyMagic = 11
    }
}
