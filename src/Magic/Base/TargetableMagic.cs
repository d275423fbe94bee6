/*
 * Base for targeted spells: IsTargetable is true. The int? Execute throws when no target is given;
 * otherwise it passes the value to Execute(card, index).
 */
namespace CCGCommonEntities.Magic.Base
{
    public abstract class TargetableMagic : MagicLogic
    {
        public abstract void Execute(Card card, int index);

        public override bool IsTargetable
        {
            get { return true; }
        }
        public override void Execute(Card card, int? target)
        {
            if (!target.HasValue)
                throw new System.ApplicationException("Invalid magic target");
            Execute(card, target.Value);
        }
    }
}
