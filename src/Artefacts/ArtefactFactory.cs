/*
 * Maps an Artefact value to a new logic object and binds it to the caller's State and change list,
 * so the artefact records changes where its caller does. Values other than Sword and Shield throw.
 */
namespace CCGCommonEntities.Artefacts
{
    using Artefacts;
    using Artefacts.Logics;
    static class ArtefactFactory
    {
        internal static ArtefactLogic GetLogic(Logic parent, Artefact artefact)
        {
            ArtefactLogic logic = null;
            switch (artefact)
            {
                case Artefact.Sword:
                    {
                        logic = new SwordArtefact();
                        break;
                    }
                case Artefact.Shield:
                    {
                        logic = new ShieldArtefact();
                        break;
                    }
                default:
                    {
                        throw new System.ApplicationException("Invalid Magic");
                    }
            }

            // Needed because the artefact constructors pass null state to the base Logic.
            logic.SetParent(parent);

            return logic;
        }
    }
}
