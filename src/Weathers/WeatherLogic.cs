/*
 * Base for weather effects, plus the factory that builds them. Weather logic is constructed
 * without state. SetParent then copies the parent's State and Changes, so the effect reads the
 * live game and queues changes in its caller's list. Subclasses override Start, Activate,
 * OnMinionSpawn or HealingBonus; the defaults do nothing or return 0.
 */
namespace CCGCommonEntities.Weathers
{
    public abstract class WeatherLogic : Logic
    {
        /// <summary>
        /// Calls ApplyDOT for indexes 0 to Const.MAX_MINIONS - 1, doing Top then Bottom at each
        /// index, so both sides are treated alike.
        /// </summary>
        internal void ApplyAllWithDot(Buf buf)
        {
            for (var i = 0; i < Const.MAX_MINIONS; i++)
            {
                ApplyDOT(buf, PlayerSide.Top, i);
                ApplyDOT(buf, PlayerSide.Bottom, i);
            }
        }
        public WeatherLogic()
            : base(null)
        {

        }

        /// <summary>
        /// Must run before any hook is used, since the constructor passes null state to the base.
        /// </summary>
        internal void SetParent(Logic logic)
        {
            this.State = logic.State;
            Changes = logic.Changes;
        }

        internal virtual void Activate()
        {

        }

        /// <summary>
        /// 0 means no extra healing; HealingPotionMagic adds this value to the card's Attack before
        /// capping.
        /// </summary>
        internal virtual int HealingBonus
        {
            get
            {
                return 0;
            }
        }


        internal virtual void OnMinionSpawn(PlayerSide side, int index)
        {

        }

        internal virtual void Start()
        {

        }

    }

    static class WeatherLogicFactory
    {
        /// <summary>
        /// Unlike the magic and artefact factories, this never throws. Any weather value without
        /// its own case gets NoneLogic, so every State.Weather yields a usable logic object.
        /// </summary>
        internal static WeatherLogic GetLogic(Logic parent, Weather weather)
        {
            WeatherLogic logic = null;

            switch (weather)
            {
                case Weather.MeteorShower1:
                    {
                        logic = new Logics.MeteorShowerLogic();
                        break;
                    }
                case Weather.MeteorShower2:
                    {
                        logic = new Logics.MeteorShower2Logic();
                        break;
                    }
                case Weather.MeteorShower3:
                    {
                        logic = new Logics.MeteorShower3Logic();
                        break;
                    }
                case Weather.HealingRain1:
                    {
                        logic = new Logics.HealingRainLogic();
                        break;
                    }
                case Weather.HealingRain2:
                    {
                        logic = new Logics.HealingRain2Logic();
                        break;
                    }
                case Weather.HealingRain3:
                    {
                        logic = new Logics.HealingRain3Logic();
                        break;
                    }
                case Weather.PoisonRain:
                    {
                        logic = new Logics.PoisonRainLogic();
                        break;
                    }
                case Weather.PoisonRain2:
                    {
                        logic = new Logics.PoisonRain2Logic();
                        break;
                    }
                case Weather.PoisonRain3:
                    {
                        logic = new Logics.PoisonRain3Logic();
                        break;
                    }
                default:
                    {
                        logic = new Logics.NoneLogic();
                        break;
                    }
            }

            // Binds the new weather to the caller's State and change list before it is returned.
            logic.SetParent(parent);

            return logic;
        }
    }
}
