/*
 * Base for spells: created with null state, then SetParent copies the parent logic's State and
 * Changes before Execute runs.
 */
namespace CCGCommonEntities.Magic
{
    public abstract class MagicLogic : Logic
    {
        public abstract void Execute(Card card, int? target);
        public abstract bool IsTargetable { get; }
        internal void SetParent(Logic logic)
        {
            this.State = logic.State;
            Changes = logic.Changes;
        }

        public MagicLogic()
            : base(null)
        {

        }
    }
}
