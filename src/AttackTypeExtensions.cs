/*
 * Classifies attack types by two independent rules: which count as physical and which can hit
 * flying targets. A type may satisfy both, for example Arrow or Meteor.
 */
namespace CCGCommonEntities
{
    public static class AttackTypeExtensions
    {
        /// <summary>
        /// Works by exclusion, so any attack type not among these six, including ones added to the
        /// enum later, counts as physical.
        /// </summary>
        public static bool IsPhysical(this AttackType at)
        {
            return at != AttackType.Magic &&
                   at != AttackType.DeathScythe &&
                   at != AttackType.Lightning &&
                   at != AttackType.Fire &&
                   at != AttackType.Poison &&
                   at != AttackType.HolyMagic;
        }

        public static bool CanDamageFlying(this AttackType at)
        {
            return at == AttackType.Arrow ||
                   at == AttackType.Magic ||
                   at == AttackType.DeathScythe ||
                   at == AttackType.Lightning ||
                   at == AttackType.Meteor ||
                   at == AttackType.Fire ||
                   at == AttackType.Poison ||
                   at == AttackType.HolyMagic;
        }
    }
}
