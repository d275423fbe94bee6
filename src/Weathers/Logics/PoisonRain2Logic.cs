/*
 * Poison weather using Poisoned2. Start and each Activate apply it to all slots on both sides, and
 * every newly spawned minion gets it too.
 */
namespace CCGCommonEntities.Weathers.Logics
{
    public class PoisonRain2Logic : WeatherLogic
    {
        internal override void Start()
        {
            ApplyAllWithDot(Buf.Poisoned2);
        }

        internal override void Activate()
        {
            ApplyAllWithDot(Buf.Poisoned2);
        }
        internal override void OnMinionSpawn(PlayerSide side, int index)
        {
            ApplyDOT(Buf.Poisoned2, side, index);
        }
    }
}
