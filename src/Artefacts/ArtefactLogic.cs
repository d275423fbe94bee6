/*
 * Base for artefact effects: built with no state, then SetParent copies the parent's State and
 * Changes before ValidateAndExecute runs.
 */
namespace CCGCommonEntities.Artefacts
{
    public abstract class ArtefactLogic : Logic
    {
        public abstract void ValidateAndExecute(Card card, int target);
        internal void SetParent(Logic logic)
        {
            this.State = logic.State;
            Changes = logic.Changes;
        }

        public ArtefactLogic()
            : base(null)
        {

        }
    }
}
