/*
 * Looks up the card count and the cost for upgrading a card, each from a fixed per-rarity table
 * for levels 1 to 12. UpgradeCardsCount and UpgradeCardsCost dispatch on rarity to private tables
 * of identical shape, so the two public methods take the same arguments and fail the same way. Any
 * rarity outside Common, Rare, Epic and Legendary, or any level outside 1 to 12, raises
 * ApplicationException rather than returning a default.
 */
using System;

namespace CCGCommonEntities
{
    public static class CardCost 
    {
        /// <summary>
        /// Dispatches to the table for the given rarity; for example, Rare at level 5 returns 25.
        /// </summary>
        public static int UpgradeCardsCount(CardRarity rarity, int level)
        {
            switch(rarity)
            {
                case CardRarity.Common: return UpgradeCardsCountCommon(level);
                case CardRarity.Rare: return UpgradeCardsCountRare(level);
                case CardRarity.Epic: return UpgradeCardsCountEpic(level);
                case CardRarity.Legendary: return UpgradeCardsCountLegendary(level);
            }
            // Reached only when rarity matches none of the four cases, for example an enum value
            // cast from an out-of-range integer.
            throw new ApplicationException("Invalid rarity");
        }

        /// <summary>
        /// Common needs the most cards at every level from 3 up, rising to 10000 at level 12.
        /// </summary>
        private static int UpgradeCardsCountCommon(int level)
        {
            switch(level)
            {
                case 1: return 1;
                case 2: return 2;
                case 3: return 6;
                case 4: return 20;
                case 5: return 50;
                case 6: return 200;
                case 7: return 600;
                case 8: return 1250;
                case 9: return 2500;
                case 10: return 4000;
                case 11: return 6000;
                case 12: return 10000;
            }
            // Level 0, negative levels and levels above 12 all end here.
            throw new ApplicationException("Invalid level");
        }

        private static int UpgradeCardsCountRare(int level)
        {
            switch(level)
            {
                case 1: return 1;
                case 2: return 2;
                case 3: return 5;
                case 4: return 10;
                case 5: return 25;
                case 6: return 100;
                case 7: return 250;
                case 8: return 400;
                case 9: return 800;
                case 10: return 1000;
                case 11: return 1500;
                case 12: return 2500;
            }
            throw new ApplicationException("Invalid level");
        }

        private static int UpgradeCardsCountEpic(int level)
        {
            switch(level)
            {
                case 1: return 1;
                case 2: return 2;
                case 3: return 4;
                case 4: return 8;
                case 5: return 12;
                case 6: return 20;
                case 7: return 40;
                case 8: return 85;
                case 9: return 120;
                case 10: return 150;
                case 11: return 250;
                case 12: return 400;
            }
            throw new ApplicationException("Invalid level");
        }

        /// <summary>
        /// For levels 1 to 10 the count equals the level; it then jumps to 15 and 25.
        /// </summary>
        private static int UpgradeCardsCountLegendary(int level)
        {
            switch(level)
            {
                case 1: return 1;
                case 2: return 2;
                case 3: return 3;
                case 4: return 4;
                case 5: return 5;
                case 6: return 6;
                case 7: return 7;
                case 8: return 8;
                case 9: return 9;
                case 10: return 10;
                case 11: return 15;
                case 12: return 25;
            }
            throw new ApplicationException("Invalid level");
        }
        
        /// <summary>
        /// Same dispatch as UpgradeCardsCount; for example, Epic at level 7 returns 8000, while the
        /// count table gives 40 for that same level.
        /// </summary>
        public static int UpgradeCardsCost(CardRarity rarity, int level)
        {
            switch(rarity)
            {
                case CardRarity.Common: return UpgradeCardsCostCommon(level);
                case CardRarity.Rare: return UpgradeCardsCostRare(level);
                case CardRarity.Epic: return UpgradeCardsCostEpic(level);
                case CardRarity.Legendary: return UpgradeCardsCostLegendary(level);
            }
            throw new ApplicationException("Invalid rarity");
        }

        /// <summary>
        /// Common is the cheapest at every level; for example, level 1 costs 10 against 50, 100 and
        /// 500 for the other rarities.
        /// </summary>
        private static int UpgradeCardsCostCommon(int level)
        {
            switch(level)
            {
                case 1: return 10;
                case 2: return 25;
                case 3: return 50;
                case 4: return 100;
                case 5: return 250;
                case 6: return 500;
                case 7: return 1000;
                case 8: return 5000;
                case 9: return 20000;
                case 10: return 40000;
                case 11: return 60000;
                case 12: return 100000;
            }
            throw new ApplicationException("Invalid level");
        }

        private static int UpgradeCardsCostRare(int level)
        {
            switch(level)
            {
                case 1: return 50;
                case 2: return 100;
                case 3: return 250;
                case 4: return 500;
                case 5: return 1000;
                case 6: return 2500;
                case 7: return 5000;
                case 8: return 10000;
                case 9: return 25000;
                case 10: return 50000;
                case 11: return 75000;
                case 12: return 125000;
            }
            // Same failure as the count tables, so a level that is valid for counting is valid
            // here too.
            throw new ApplicationException("Invalid level");
        }

        /// <summary>
        /// Epic doubles between most adjacent levels, such as 1000 to 2000 to 4000 to 8000.
        /// </summary>
        private static int UpgradeCardsCostEpic(int level)
        {
            switch(level)
            {
                case 1: return 100;
                case 2: return 250;
                case 3: return 500;
                case 4: return 1000;
                case 5: return 2000;
                case 6: return 4000;
                case 7: return 8000;
                case 8: return 20000;
                case 9: return 40000;
                case 10: return 80000;
                case 11: return 120000;
                case 12: return 200000;
            }
            throw new ApplicationException("Invalid level");
        }

        /// <summary>
        /// Legendary has the highest cost at each level, peaking at 500000 for level 12, which
        /// still fits in int.
        /// </summary>
        private static int UpgradeCardsCostLegendary(int level)
        {
            switch(level)
            {
                case 1: return 500;
                case 2: return 1000;
                case 3: return 4000;
                case 4: return 10000;
                case 5: return 20000;
                case 6: return 30000;
                case 7: return 40000;
                case 8: return 50000;
                case 9: return 100000;
                case 10: return 250000;
                case 11: return 400000;
                case 12: return 500000;
            }
            throw new ApplicationException("Invalid level");
        }        
    }
}
