/*
 * One game event appended by the logic classes. Its general fields are read per ChangeType: for
 * AttackGain and MinionHeal, Value holds the new total and Amount the gain.
 */
using System;
using CCGCommonEntities.Weathers;

namespace CCGCommonEntities
{
    [Serializable]
    public class StateChange
    {
        public PlayerSide Side;
        public StateChangeType ChangeType;
        public int Value;
        public int Amount;
        public int Index;
        public int IndexBy;
        public Minion Minion;
        public int CardId;
        public Card Card;
        public string SVal;
        public int Value2;
        public string Group;
        public ChangeVisibility Visibility;
    }
}
