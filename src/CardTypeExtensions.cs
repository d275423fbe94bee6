/*
 * Every card type can attack except Statue and Tree; the check is internal to this assembly.
 */
namespace CCGCommonEntities
{
    internal static class CardTypeExtensions
    {
        internal static bool CanAttack(this CardType ct)
        {
            return ct != CardType.Statue && ct != CardType.Tree; 
        }
    }
}
