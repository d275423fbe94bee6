/*
 * Kinds of state change that buff logic passes to AddChange, each with Side and Index plus fields
 * whose meaning depends on the kind. The shown logic fills Value, Amount and SVal differently per
 * kind, so a reader of a change must switch on its type first.
 */
namespace CCGCommonEntities
{
    public enum StateChangeType
    {
        Turn = 1,
        Mana = 2,
        HandRemove = 3,
        Spawn = 4,
        Live = 5,
        GameOver = 6,
        MinionAttack = 7,
        MinionDead = 8,
        GraveYardCard = 9,
        GiveCard = 10,
        DayLight = 11,
        /// <summary>
        /// In the regenerate logic, Value is the new health and Amount the points healed.
        /// </summary>
        MinionHeal = 12,
        MinionDamage = 13,
        Relocate = 14,
        BlockDamage = 15,
        Resurrect = 16,
        Animate = 17,
        AttackGain = 18,
        BufAdd = 19,
        MinionBurned = 20,
        BufRemove = 21,
        Weather = 22,
        WeatherRounds = 23,
        WeatherActivation = 24,
        Wave = 25,
        FlyAwayFromDamage = 26,
        MagicAnimation = 27,
        GenerateMana = 28,
        Immune = 29,
        DoubleDamage = 30,
        OneShot = 31,
        MinionPoisoned = 32,
        Apocalipsis = 33,
        /// <summary>
        /// The shape-shift logic puts the new form's name in SVal, with Amount 20 by night and -20
        /// by day.
        /// </summary>
        ShapeShift = 34,
        /// <summary>
        /// Value is the new current health and Amount the new maximum.
        /// </summary>
        MinionHealthChange = 35,
        MinionAttackChange = 36,
        MoveToStack = 37,
        MoveFromStack = 38,
        SpawnEffect = 39
    }
}
