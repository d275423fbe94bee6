/*
 * Raises the attack of a minion on the side whose turn it is by recording an AttackGain change.
 * The change holds the new total in Value and the gain in Amount. An empty slot does nothing.
 */
using System;

namespace CCGCommonEntities.Artefacts.Logics
{
    using Artefacts.Base;
    public class SwordArtefact : TargetableNotOfsideArtefact
    {
        public override void Execute(Card card, int index)
        {
            var minions = State.Turn == PlayerSide.Top ? State.TopMinions : State.BottomMinions;
            var m = minions[index];
            if (m == null)
                return;
            
            // A face of "druid", ignoring case and outer spaces, doubles the gain at night. For
            // example, Attack 3 on a minion with attack 2 gives Amount 6 and Value 8.
            if(m.Face != null && m.Face.ToLower().Trim() == "druid" && State.DayLight == DayLightState.Night)
            {
                AddChange(new StateChange()
                {
                    ChangeType = StateChangeType.AttackGain,
                    Side = State.Turn,
                    Value = m.Attack + card.Attack * 2,
                    Amount = card.Attack * 2,
                    Index = index
                });
            }
            else
            {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.AttackGain,
                Side = State.Turn,
                Value = m.Attack + card.Attack,
                Amount = card.Attack,
                Index = index
            });
            }
        }
    }
}
