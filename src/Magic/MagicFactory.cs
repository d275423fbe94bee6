/*
 * Creates the spell logic for a Magic value. IceSpikes, FireBall, Lightning and HealingPotion each
 * have their own class, and any other value throws. The new object receives the parent's State and
 * Changes, so the spell reads the same game state and appends to the same change list as its
 * caller.
 */
namespace CCGCommonEntities.Magic
{
    using CCGCommonEntities.Magic.Logics;
    static class MagicFactory
    {
        internal static MagicLogic GetLogic(Logic parent, Magic magic)
        {
            MagicLogic logic = null;
            switch (magic)
            {
                case Magic.IceSpikes:
                    {
                        logic = new IceSpikesMagic();
                        break;
                    }
                case Magic.FireBall:
                    {
                        logic = new FireballMagic();
                        break;
                    }
                case Magic.Lightning:
                    {
                        logic = new LightningMagic();
                        break;
                    }
                case Magic.HealingPotion:
                    {
                        logic = new HealingPotionMagic();
                        break;
                    }
                default:
                    {
                        throw new System.ApplicationException("Invalid Magic");
                    }
            }

            // Must run before Execute, because each spell constructor passes null state to the
            // base Logic.
            logic.SetParent(parent);

            return logic;
        }
    }
}
