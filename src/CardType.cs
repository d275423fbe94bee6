/*
 * Card categories numbered from 1; SilverbowLogic compares a defender's type with Undead to decide
 * an instant kill.
 */
namespace CCGCommonEntities
{
    public enum CardType
    {
        Human = 1,
        Weather = 2,
        Magic = 3,
        Artifact = 4,
        Undead = 5,
        Orc = 6,
        Dragon = 7,
        Beast = 8,
        Statue = 9,
        Tree = 10,
        Creature = 11,
        Elf = 12,
        Dwarf = 13,
        Gnome = 14,
        HighCreature = 15
    }
}
