/*
 * Maps damage-over-time buffs to an attack type and an attack amount. Both methods switch on the
 * same buff levels, so Burned3 yields Fire and 3.
 */
namespace CCGCommonEntities
{
    public static class BufExtensions
    {
        /// <summary>
        /// Every other buff falls through to Physical; pair this with DotAttack, which returns 0
        /// for those same buffs.
        /// </summary>
        public static AttackType DotAttackType(this Buf buf)
        {
            switch(buf)
            {
                case Buf.Poisoned:
                case Buf.Poisoned2:
                case Buf.Poisoned3:
                    return AttackType.Poison;
                case Buf.Burned:
                case Buf.Burned2:
                case Buf.Burned3:
                case Buf.Burned4:
                    return AttackType.Fire;
            }
            return AttackType.Physical;
        }

        /// <summary>
        /// The amount equals the level suffix, with the unsuffixed Poisoned and Burned at 1; only
        /// burn reaches 4.
        /// </summary>
        public static int DotAttack(this Buf buf)
        {
            switch(buf)
            {
                case Buf.Poisoned:
                case Buf.Burned:
                return 1;
                case Buf.Poisoned2:
                case Buf.Burned2:
                    return 2;
                case Buf.Poisoned3:
                case Buf.Burned3:
                    return 3;
                case Buf.Burned4:
                    return 4;
            }
            return 0;
        }
    }
}
