/*
 * Overrides only AttackTimes, returning 3; no other hook is overridden.
 */
using CCGCommonEntities.Weathers;

namespace CCGCommonEntities.Bufs.Logic
{
    class TripleAttackLogic : BufLogic
    {
        internal override int AttackTimes
        {
            get { return 3; }
        }

    }
}
