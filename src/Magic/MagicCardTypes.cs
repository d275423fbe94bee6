/*
 * Holds two enums: the spell cards, with None as zero, and the animation styles for a spell.
 */
namespace CCGCommonEntities.Magic
{
    public enum Magic
    {
        None = 0,
        IceSpikes = 1,
        FireBall = 2,
        Lightning = 3,
        HealingPotion = 4
    }

    public enum MagicAnimationType
    {
        Spawn = 0,
        FallToIndex = 1
    }

}
