/*
 * Poison weather using Poisoned3. Start and each Activate apply it to all slots on both sides, and
 * every newly spawned minion gets it too.
 */
namespace CCGCommonEntities.Weathers.Logics
{
    public class PoisonRain3Logic : WeatherLogic
    {
        internal override void Start()
        {
            ApplyAllWithDot(Buf.Poisoned3);
        }

        internal override void Activate()
        {
            ApplyAllWithDot(Buf.Poisoned3);
        }
        internal override void OnMinionSpawn(PlayerSide side, int index)
        {
            ApplyDOT(Buf.Poisoned3, side, index);
        }

    }
}
