/*
 * When damage comes from a minion and retaliation is allowed, strikes back through OnMinionAttack,
 * but only while the opposing minion at the same index is alive.
 */
using CCGCommonEntities.Weathers;

namespace CCGCommonEntities.Bufs.Logic
{
    class RetaliateLogic : BufLogic
    {
        internal override void OnDamageRecieved(PlayerSide side, int index, bool allowRetalite, bool fromMinion)
        {
            if (!allowRetalite || !fromMinion) return;
            Player player = GetPlayer(OtherSide(side));
            // An empty or dead slot on the other side stops the counter-attack before any attack
            // is made.
            if (player.Minions[index] == null || player.Minions[index].Live <= 0)
                return;
            OnMinionAttack(side, index, false);
        }
    }
}
