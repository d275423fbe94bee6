/*
 * Same forwarding as TargetableArtefact: ValidateAndExecute calls Execute with the card and target
 * unchanged.
 */
namespace CCGCommonEntities.Artefacts.Base
{
    public abstract class TargetableNotOfsideArtefact : ArtefactLogic
    {
        public abstract void Execute(Card card, int target);
        public override void ValidateAndExecute(Card card, int target)
        {
            Execute(card, target);
        }
    }
}
