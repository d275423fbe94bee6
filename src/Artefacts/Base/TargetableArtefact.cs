/*
 * Artefact base whose ValidateAndExecute hands the card and target straight to Execute without
 * further checks.
 */
namespace CCGCommonEntities.Artefacts.Base
{
    public abstract class TargetableArtefact : ArtefactLogic
    {
        public abstract void Execute(Card card, int target);
        public override void ValidateAndExecute(Card card, int target)
        {
            Execute(card, target);
        }
    }
}
