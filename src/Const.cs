/*
 * Game limits: a cap of six minions, starting health 22 and starting mana 2.
 */
namespace CCGCommonEntities
{
    public static class Const
    {
        public const int MAX_MINIONS = 6;
        public const int STARTING_HEALTH = 22;
        public const int STARTING_MANA = 2;
    }
}
