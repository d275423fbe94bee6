/*
 * Kinds of minion a cast may target; None is the zero default.
 */
namespace CCGCommonEntities
{
    public enum CastTargetType
    {
        None = 0,
        EnemyMinion = 1,
        FriendlyMinion = 2,
        FriendlyMinionNoOfside = 3
    }
}
