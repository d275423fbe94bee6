/*
 * Returns the opposing side: Bottom gives Top, and any other value gives Bottom.
 */
namespace CCGCommonEntities
{
    public static class PlayerSideExtensions
    {
        public static PlayerSide Other(this PlayerSide mySide)
        {
            return mySide == PlayerSide.Bottom ? PlayerSide.Top : PlayerSide.Bottom;
        }
    }
}
