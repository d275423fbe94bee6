/*
 * Base for untargeted spells: IsTargetable is false. The int? Execute throws if a target is
 * supplied; otherwise it calls the card-only Execute.
 */
namespace CCGCommonEntities.Magic.Base
{
    public abstract class NoneTargetableMagic : MagicLogic
    {
        public abstract void Execute(Card card);
        public override bool IsTargetable
        {
            get { return false; }
        }
        public override void Execute(Card card, int? target)
        {
            if (target.HasValue)
                throw new System.ApplicationException("Invalid magic target");
            Execute(card);
        }
    }
}
