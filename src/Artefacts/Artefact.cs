/*
 * Artefact kinds, with None as zero, so a default value means none.
 */
namespace CCGCommonEntities.Artefacts
{
    public enum Artefact
    {
        None = 0,
        Sword = 1,
        Shield = 2
    }
}
