/*
 * Base for per-minion buf behaviour. It is built with no state, and SetParent then supplies the
 * parent logic's State, Changes and the owning minion. RunEvent routes a LogicEvent to a hook.
 * Turn events are split by whether the given side is the one whose turn it is. Every other virtual
 * is a neutral default that subclasses override: modifiers pass the value through, AttackTimes is
 * 1, Animate is false and the handlers are empty.
 */
namespace CCGCommonEntities.Bufs
{
    using CCGCommonEntities.Weathers;
    abstract class BufLogic : CCGCommonEntities.Logic
    {
        /// <summary>
        /// Set only by SetParent; the hooks also get a minion argument of their own, which may
        /// differ from this one.
        /// </summary>
        protected Minion owner;
        internal BufLogic()
            : base(null)
        {

        }

        /// <summary>
        /// Must run before RunEvent or any hook, since the constructor leaves State null.
        /// </summary>
        internal void SetParent(CCGCommonEntities.Logic logic, Minion mn)
        {
            this.State = logic.State;
            Changes = logic.Changes;
            owner = mn;
        }

        /// <summary>
        /// Only StartTurn, BeforeEndTurn, OnDay and OnNight are handled; any other event is
        /// ignored. The two turn events also pass the inherited WeatherLogic member to the hook.
        /// </summary>
        internal void RunEvent(LogicEvent evnt, PlayerSide side, Minion m, int index)
        {
            switch (evnt)
            {
                case LogicEvent.StartTurn:
                    // The "My" hook runs for the side whose turn it is. For example, with Turn at
                    // Top, a minion on the Bottom side gets OnEnemyStartTurn.
                    if (State.Turn == side)
                        OnMyStartTurn(WeatherLogic, side, m, index);
                    else
                        OnEnemyStartTurn(WeatherLogic, side, m, index);
                    break;
                case LogicEvent.BeforeEndTurn:
                    if (State.Turn == side)
                        BeforeMyEndTurn(WeatherLogic, side, m, index);
                    else
                        BeforeEnemyEndTurn(WeatherLogic, side, m, index);
                    break;
                case LogicEvent.OnDay:
                    OnDay(side, m, index);
                    break;
                case LogicEvent.OnNight:
                    OnNight(side, m, index);
                    break;
            }
        }

        internal virtual int AttackTimes
        {
            get
            {
                return 1;
            }
        }

        internal virtual void OnMyStartTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        { }
        internal virtual void OnEnemyStartTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        { }
        internal virtual void BeforeMyEndTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        { }
        internal virtual void BeforeEnemyEndTurn(WeatherLogic wl, PlayerSide side, Minion m, int index)
        { }

        internal virtual bool Animate { get { return false; } }


        /// <summary>
        /// Both modifiers return their input unchanged, so a buf that does not override them leaves
        /// attack and damage exactly as given.
        /// </summary>
        internal virtual int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            return initialAttack;
        }

         internal virtual int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            return initialDamage;
        }

        internal virtual void OnDamage(PlayerSide side, int index, int damage)
        { }
        internal virtual void OnDamageRecieved(PlayerSide side, int index, bool allowRetalite, bool fromMinion)
        { }
        internal virtual void OnNight(PlayerSide side, Minion m, int index)
        { }
        internal virtual void OnDay(PlayerSide side, Minion m, int index)
        { }
        internal virtual void OnSpawnAtNight(PlayerSide side, Minion m, int index)
        { }
        internal virtual void OnSpawnAtDay(PlayerSide side, Minion m, int index)
        { }
        internal virtual void OnNightInStack(PlayerSide side, Minion m)
        { }
        internal virtual void OnDayInStack(PlayerSide side, Minion m)
        { }
    }
}
