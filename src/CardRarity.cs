/*
 * Rarity tiers rising from Common at 1 to Legendary at 4, with no zero member.
 */
using System;

namespace CCGCommonEntities
{
    [Serializable]
    public enum CardRarity
    {
        Common = 1,
        Rare = 2,
        Epic = 3,
        Legendary = 4
    }
}
