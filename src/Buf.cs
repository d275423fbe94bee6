/*
 * Lists the buffs a minion can carry, numbered from 1 with no zero member, so a default value
 * matches none of them. Values run in sequence and the type has no flags attribute, so they are
 * not meant to be combined bitwise. Suffixed variants such as Regenerate2 or Burn3 are separate
 * members, not levels of one buff.
 */
using System;

namespace CCGCommonEntities
{
    [Serializable]
    public enum Buf
    {
        Curse = 1,
        Pray = 2,
        /// <summary>
        /// Three distinct tiers exist: RegenerateLogic, Regenerate2Logic and Regenerate3Logic heal
        /// 1, 2 and 3 plus the weather bonus.
        /// </summary>
        Regenerate = 3,
        Archery = 4,
        Pikeman = 5,
        Cavalry = 6,
        Heal = 7,
        Block = 8,
        Infantry = 9,
        Necromancy = 10,
        Silverbow = 11,
        Animated = 12,
        Heal2 = 13,
        Animated2 = 14,
        Berserk = 15,
        Burned = 16,
        /// <summary>
        /// PoisonedLogic checks for Immune directly to skip its damage.
        /// </summary>
        Immune = 17,
        Burn = 18,
        Burn2 = 19,
        Burned2 = 20,
        Berserk2 = 21,
        Lightening = 22,
        Lightening2 = 23,
        Retaliate = 24,
        TripleAttack = 25,
        DoubleAttack = 26,
        Block2 = 27,
        Regenerate2 = 28,
        Flying = 29,
        BeastHunter = 30,
        Generate = 31,
        Poisoned = 32,
        Poisoned2 = 33,
        ShapeShift = 34,
        Vampire = 35,
        Disappear = 36,
        Berserk3 = 37,
        Block3 = 38,
        Burn3 = 39,
        Burn4 = 40,
        Burned3 = 41,
        Burned4 = 42,
        Heal3 = 43,
        Lightening3 = 44,
        Poisoned3 = 45,
        Regenerate3 = 46,
        IceBlock = 47,
        IceBlock2 = 48,
        IceBlock3 = 49,
        IceBlockDefence = 50,
        IceBlockDefence2 = 51,
        IceBlockDefence3 = 52

    }
}
