/*
 * Poison weather using Poisoned. Start and each Activate apply it to all slots on both sides, and
 * every newly spawned minion gets it too.
 */
namespace CCGCommonEntities.Weathers.Logics
{
    public class PoisonRainLogic : WeatherLogic
    {
        internal override void Start()
        {
            ApplyAllWithDot(Buf.Poisoned);
        }

        internal override void Activate()
        {
            ApplyAllWithDot(Buf.Poisoned);
        }
        internal override void OnMinionSpawn(PlayerSide side, int index)
        {
            ApplyDOT(Buf.Poisoned, side, index);
        }
    }
}
