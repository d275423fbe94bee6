/*
 * Runs the rules of a two-sided card game over a shared State: playing cards, minion combat, turn
 * changes, day and night, weather, and the end of the game. Every mutation is built as a
 * StateChange and passed to AddChange, which appends it to Changes and applies it at once through
 * ApplyChange, so code after each call already sees the updated State. The public entry points are
 * StartGame, PlayCard (guarded by CanPlay), EndTurn and KillCurrentPlayer. EndTurn lets the
 * current side's minions attack, passes the turn, and runs the next side's start-of-turn steps.
 * Buf, weather, artefact and magic behaviour comes from logic objects supplied by factories, each
 * handed this instance. After steps that can leave an empty slot before an occupied one, the
 * minion rows are shifted left with Relocate changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CCGCommonEntities.Artefacts;
using CCGCommonEntities.Bufs;
using CCGCommonEntities.Magic;
using CCGCommonEntities.Weathers;
using System.Collections;

namespace CCGCommonEntities
{
	public class Logic
	{
		/// <summary>
		/// Cached Player objects, built lazily by Top and Bottom and dropped by
		/// ResetCachedVariables.
		/// </summary>
		private Player top;
		private Player bottom;

		/// <summary>
		/// Builds the top Player over State on first use and then reuses it until the cache is
		/// reset.
		/// </summary>
		protected Player Top
		{
			get
			{
				if (top == null)
				{
					top = new Player(this.State, PlayerSide.Top);
				}

				return top;
			}
		}

		protected Player Bottom
		{
			get
			{
				if (bottom == null)
				{
					bottom = new Player(this.State, PlayerSide.Bottom);
				}

				return bottom;
			}
		}

		/// <summary>
		/// Returns the side whose turn State.Turn records.
		/// </summary>
		protected Player GetCurrentPlayer()
		{
			return GetPlayer(this.State.Turn);
		}

		protected internal Player GetPlayer(PlayerSide side)
		{
			return (side == PlayerSide.Top) ? Top : Bottom;
		}

		protected internal Player GetOpositePlayer(PlayerSide side)
		{
			return (side == PlayerSide.Top) ? Bottom : Top;
		}

		protected PlayerSide OtherSide(PlayerSide side)
		{
			return (side == PlayerSide.Top) ? PlayerSide.Bottom : PlayerSide.Top;
		}

		/// <summary>
		/// Seeded with the sum of the current millisecond, second, minute and hour.
		/// </summary>
		protected Random random = new Random(DateTime.Now.Millisecond + DateTime.Now.Second + DateTime.Now.Minute + DateTime.Now.Hour);

		/// <summary>
		/// Log of every change made through AddChange, in the order it was applied to State.
		/// </summary>
		public List<StateChange> Changes { get; internal set; }
		public State State { get; internal set; }

		public Logic(State state)
		{
			this.State = state;
			this.Changes = new List<StateChange>();
		}


		/// <summary>
		/// Draws the first card of the side's deck through a GiveCard change; ApplyChange then
		/// moves that card, matched by Id, from the deck to the hand. An empty deck draws nothing
		/// and records no change.
		/// </summary>
		public void GiveCard(PlayerSide side)
		{
			Player player = GetPlayer(side);
			if (!player.Deck.Any())
				return;
			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.GiveCard,
				Side = side,
				CardId = player.Deck[0].Id,
                Card = player.Deck[0]
			});

		}

		/// <summary>
		/// Ends the game when one side has run out of cards and minions, or when lives have reached
		/// zero. It returns whether State.GameOver is now set and returns early if it already was.
		/// </summary>
		private bool CheckGameOver()
		{
			if (State.GameOver)
				return true;
			// A side is still in play while it has any card in hand, any card in deck, or any
			// minion on the board.
			bool fromTopAreCardsMinions = Top.Hand.Any() || Top.Deck.Any() || Top.Minions.Any(m => m != null);
			bool fromBottomAreCardsMinions = Bottom.Hand.Any() || Bottom.Deck.Any() || Bottom.Minions.Any(m => m != null);
			// The side with nothing left has its life set to 0 and the other side is recorded as
			// winner. If both sides are empty, neither branch fires and the life checks below
			// decide.
			if (fromTopAreCardsMinions && !fromBottomAreCardsMinions)
			{
				AddChange(new StateChange() { ChangeType = StateChangeType.Live, Side = PlayerSide.Bottom, Value = 0 });
				AddChange(new StateChange() { ChangeType = StateChangeType.GameOver, Side = PlayerSide.Top, Value = State.WaveId });
			}
			else if (!fromTopAreCardsMinions & fromBottomAreCardsMinions)
			{
				AddChange(new StateChange() { ChangeType = StateChangeType.Live, Side = PlayerSide.Top, Value = 0 });
				AddChange(new StateChange() { ChangeType = StateChangeType.GameOver, Side = PlayerSide.Bottom, Value = State.WaveId });
			}


			// The GameOver change above has already set State.GameOver, so these life checks run
			// only when no side has run out of cards.
			if (!State.GameOver)
			{
				if (Top.Live <= 0 && Bottom.Live > 0)
				{
					AddChange(new StateChange() { ChangeType = StateChangeType.GameOver, Side = PlayerSide.Bottom, Value = State.WaveId });
				}
				else if (Bottom.Live <= 0 && Top.Live > 0)
				{
					AddChange(new StateChange() { ChangeType = StateChangeType.GameOver, Side = PlayerSide.Top, Value = State.WaveId });
				}
				else if (Top.Live <= 0 && Bottom.Live <= 0)
				{
					// Both lives are at or below zero, so Winner is set to the PlayerSide with
					// underlying value 0.
					AddChange(new StateChange() { ChangeType = StateChangeType.GameOver, Side = 0, Value = State.WaveId });
				}
			}

			return State.GameOver;
		}

		/// <summary>
		/// Sets the current player's life to 0 and lets CheckGameOver record the winner.
		/// </summary>
		public void KillCurrentPlayer()
		{
			Player player = GetCurrentPlayer();

			AddChange(new StateChange() { ChangeType = StateChangeType.Live, Side = player.Side, Value = 0 });
			CheckGameOver();
		}

		/// <summary>
		/// Does nothing once the game is over. The turn passes only if the game survives the
		/// end-of-turn attacks.
		/// </summary>
		public void EndTurn()
		{
			if (State.GameOver)
				return;

			// The current side's minions attack here, before the Turn change below, so the attacks
			// use the side that is ending its turn.
			OnEndTurn();
			if (CheckGameOver())
				return;

			if (State.Turn == PlayerSide.Bottom)
			{
				AddChange(new StateChange()
				{
					ChangeType = StateChangeType.Turn,
					Side = PlayerSide.Top
				});
			}
			else
			{
				AddChange(new StateChange()
				{
					ChangeType = StateChangeType.Turn,
					Side = PlayerSide.Bottom
				});
			}

			// Runs after the Turn change, so the start-of-turn steps apply to the side that now
			// has the turn.
			OnStartTurn();

		}

		/// <summary>
		/// The Sword is refused on an empty slot, and a minion card when every slot is full.
		/// </summary>
		public bool CanPlay(Card card, int? targetIndex = null)
		{
			// Checks apply to the side whose turn it is, not to the card's owner.
			Player player = GetCurrentPlayer();

			if (player.Mana < card.Cost)
				return false;

			// A card with any target type other than None needs a target index.
			if (card.TargetType != CastTargetType.None && targetIndex == null)
				return false;

			// Only minion cards need a free slot; weather, artefact and magic cards skip this
			// check.
			if (!card.IsWeather && !card.IsArtefact && !card.IsMagic && player.GetSpawnIndex() == -1)
				return false;

			//No offside
			if (card.TargetType == CastTargetType.FriendlyMinionNoOfside)
			{
				Player opposite = GetOpositePlayer(player.Side);
				// Because of the check above, targetIndex has a value here, but it must also be a
				// valid slot index. The opposing slot at that index must hold a minion.
				if (opposite.Minions[targetIndex.Value] == null)
					return false;
				// For the Sword, the friendly minion at the same index must exist, must not be a
				// Tree, and must not have the Siege attack type.
				if (card.Face == "Sword")
				{
					Minion minion = player.Minions[targetIndex.Value];
					if (minion == null || minion.CardType == CardType.Tree)
						return false;

					if (minion.AttackType == AttackType.Siege)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Plays a card for the current player; a card CanPlay rejects is ignored without any
		/// change. The card leaves the hand and its cost is paid before its effect runs, then the
		/// end of the game is checked.
		/// </summary>
		public void PlayCard(Card card, int? targetIndex = null)
		{
			if (!CanPlay(card, targetIndex))
				return;

			Player player = GetCurrentPlayer();

			// ApplyChange finds the card in the hand by Id; the card must be in the current
			// player's hand.
			AddChange(new StateChange()
			{
				Side = this.State.Turn,
				ChangeType = StateChangeType.HandRemove,
				CardId = card.Id,
                Card = State.FindCardInHands(card.Id)
			});

			AddChange(new StateChange()
			{
				Side = player.Side,
				ChangeType = StateChangeType.Mana,
				Value = player.Mana - card.Cost
			});

            // Weather cards also cover StartGame-style setup: the Weather change inside
            // PlayWeather updates State.Weather first, so the WeatherLogic property returns the
            // new weather's logic for Start.
            if (card.IsWeather)
            {
                PlayWeather(card);
                WeatherLogic.Start();
            }
            else if (card.IsArtefact)
                PlayArtifact(card, targetIndex);
            else if (card.IsMagic)
                PlayMagic(card, targetIndex);
            else
                PlayMinion(card);
            CheckGameOver();
		}

		/// <summary>
		/// The card goes to the graveyard before its effect runs. targetIndex must have a value
		/// here, because .Value is read without a check.
		/// </summary>
		private void PlayArtifact(Card card, int? targetIndex = null)
		{
			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.GraveYardCard,
				Side = this.State.Turn,
				Card = card
			});

            ArtefactLogic logic = ArtefactFactory.GetLogic(this, card.Artefact);
			logic.ValidateAndExecute(card, targetIndex.Value);
        }

        /// <summary>
        /// Puts the card in the graveyard, runs the effect, then compacts the rows if the effect
        /// left a gap.
        /// </summary>
        private void PlayMagic(Card card, int? targetIndex = null)
        {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.GraveYardCard,
                Side = this.State.Turn,
                Card = card
            });

            MagicLogic logic = MagicFactory.GetLogic(this, card.Magic);
            logic.Execute(card, targetIndex);

            if (ContainsHoles())
                Shrink();
        }

        /// <summary>
        /// Sets State.Weather to the card's weather, with the card's Live value used as the number
        /// of weather rounds, then puts the card in the graveyard.
        /// </summary>
        private void PlayWeather(Card card)
        {
			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Weather,
				Value = (int)card.Weather,
                Amount = card.Live
			});

			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.GraveYardCard,
				Side = this.State.Turn,
				Card = card
			});

        }

		/// <summary>
		/// Places a new minion built from the card in the first slot GetSpawnIndex reports, then
		/// runs spawn hooks for the time of day and the weather.
		/// </summary>
		private void PlayMinion(Card card)
		{
			Player player = GetCurrentPlayer();

            int index = player.GetSpawnIndex();

			// GetSpawnIndex returns -1 when every slot is full; CanPlay refuses the card then.
			if (index == -1)
				throw new ApplicationException("No empty slot for minion");

            Minion minion = CreateMinion(card);

			// ApplyChange fills the slot with a minion rebuilt from the card, so the slot's object
			// is not the local minion; both start with the same stats and bufs.
			AddChange(new StateChange()
			{
				Side = player.Side,
				ChangeType = StateChangeType.Spawn,
				Value = index,
				Minion = minion
			});

            // Buf logics are looked up from the local minion's bufs and told the spawn index.
            var list = BufLogicFactory.GetAll(this, minion);
            foreach (var logic in list)
            {
                if (State.DayLight == DayLightState.Day)
                    logic.OnSpawnAtDay(player.Side, minion, index);
                else
                    logic.OnSpawnAtNight(player.Side, minion, index);
            }

            WeatherLogic.OnMinionSpawn(player.Side, index);
		}

        /// <summary>
        /// Gives each minion its own buf list, so BufAdd and BufRemove on the minion do not alter
        /// the card's list. A null list stays null.
        /// </summary>
        protected List<Buf> CloneBufs(List<Buf> original)
         {
             if (original == null)
                 return null;
 
             List<Buf> clone = new List<Buf>();
             clone.AddRange(original);
             return clone;
         }

        /// <summary>
        /// Builds a minion with the card's base stats; SettingsLive keeps the starting life next to
        /// Live, which damage lowers.
        /// </summary>
        private Minion CreateMinion(Card card)
        {
         return new Minion()
            {
                Card = card,
                Bufs = CloneBufs(card.Bufs),
                AttackType = card.AttackType,
                CardType = card.CardType,
                Live = card.Live,
                Attack = card.Attack,
                Face = card.Face,
                SettingsLive = card.Live
            };
        }

		/// <summary>
		/// Forces Top and Bottom to build fresh Player objects over State on their next access.
		/// </summary>
		private void ResetCachedVariables()
		{
			top = null;
			bottom = null;
		}

		/// <summary>
		/// Each slot of the current player attacks the opposite slot in index order, with
		/// retaliation allowed, stopping as soon as an attack ends the game. Then the BeforeEndTurn
		/// buf event runs and the rows are compacted.
		/// </summary>
		private void OnEndTurn()
		{
			Player player = GetCurrentPlayer();

			for(int i=0; i< player.Minions.Count; i++)
			{
				OnMinionAttack(this.State.Turn, i, true);

				if (this.State.GameOver)
					return;
			}

			RunBufLogics(LogicEvent.BeforeEndTurn);

			if (ContainsHoles())
				Shrink();
		}

		/// <summary>
		/// Upper limit of the per-player animate counter used by DesideAnimate. Under either
		/// Halloween weather it is int.MaxValue, so in practice the cap never forces a refusal.
		/// </summary>
		public int MaxAnimateBalance
		{
			get
			{
				if (State.Weather == Weather.Halloween || State.Weather == Weather.Halloween2)
					return int.MaxValue;

				return 2;
			}
		}

		public int MinAnimateBalance
		{
			get
			{
				return -2;
			}
		}

		/// <summary>
		/// Decides whether a dying minion with Animated or Animated2 comes back. Player.Animate is
		/// a running balance: each buf-logic decision adds 1 for yes and subtracts 1 for no, and
		/// reaching a limit forces the opposite outcome and resets the balance to 0.
		/// </summary>
		private bool DesideAnimate(Player player, Minion defender)
		{
			if (player == null || defender == null || defender.Bufs == null)
				return false;

			if (!defender.Bufs.Contains(Buf.Animated) && 
                !defender.Bufs.Contains(Buf.Animated2))
				return false;

			// Example outside Halloween: starting from 0, two yes decisions raise the balance to
			// 2, so the next death is refused and the balance resets to 0. Two no decisions lower
			// it to -2, so the next death is animated.
			bool animate = false;
			if (player.Animate >= MaxAnimateBalance)
			{
				animate = false;
				player.Animate = 0;
			}
			else if (player.Animate <= MinAnimateBalance)
			{
				animate = true;
				player.Animate = 0;
			}
			else
			{
				// Between the limits, the minion animates if any of its buf logics reports
				// Animate.
				var list = BufLogicFactory.GetAll(this, defender);
				animate = list.Any(l => l.Animate);

				player.Animate += (animate ? 1 : -1);
			}

			return animate;
		}

        /// <summary>
        /// Deals damage to the minion in a slot and returns the damage after modifiers, or 0 for an
        /// empty slot. On a kill the returned value can exceed the life the minion had left. It
        /// records death, animation, graveyard and damage changes, and passes the event to the
        /// defender's buf logics.
        /// </summary>
        protected int DamageMinion(AttackType attackType, int damage, PlayerSide side, int index, bool allowRetalite, bool fromMinion, int duration = 1000, Minion attacker = null, string group = null)
        {
            Player player = GetPlayer(side);

            Minion defender = player.Minions[index];

            if (defender == null)
                return 0;

            // Each buf logic of the defender adjusts the damage in turn, and each one sees the
            // previous logic's result.
            var list = BufLogicFactory.GetAll(this, defender);
            if (list.Any())
            {
                foreach (var logic in list)
                {
                    damage = logic.DamageModifier(attacker, attackType, side, index, damage);
                }
            }

            // Fire against a Tree and HolyMagic against Undead add 2 damage and record a
            // DoubleDamage change. DeathScythe sets damage to the defender's full life, so it
            // always kills.
            switch (attackType)
            {
                case AttackType.Fire:
                    if (defender.CardType == CardType.Tree)
                    {
                        damage += 2;
                        AddChange(new StateChange()
                        {
                            Side = side,
                            ChangeType = StateChangeType.DoubleDamage,
                            Index = index
                        });
                    }
                    break;
                case AttackType.HolyMagic:
                    if (defender.CardType == CardType.Undead)
                    {
                        damage += 2;
                        AddChange(new StateChange()
                        {
                            Side = side,
                            ChangeType = StateChangeType.DoubleDamage,
                            Index = index
                        });
                    }
                    break;
                case AttackType.DeathScythe:
                    AddChange(new StateChange()
                    {
                        Side = side,
                        ChangeType = StateChangeType.OneShot,
                        Index = index,
                        Group = group
                    });
                    damage = defender.Live;
                    break;
            }

            // Damage equal to the remaining life kills: 3 damage on a minion with Live 3 removes
            // it rather than leaving it at 0.
            if (damage >= defender.Live)
            {
                AddChange(new StateChange()
                {
                    ChangeType = StateChangeType.MinionDead,
                    Side = side,
                    Index = index,
                    Amount = duration,
                    Group = group
                });

                // The MinionDead change has already emptied the slot. GetFreePosition looks only
                // at slots after it for where a revived minion could stand.
                int freePosition = GetFreePosition(side, index);
                // Because of short-circuit evaluation, DesideAnimate, and its change to the
                // animate balance, runs only when the defender has a card and a free position
                // exists.
                bool animate = defender.Card != null && freePosition >= 0 && DesideAnimate(player, defender);
                if (animate)
                {
                    // The revived minion starts fresh from the card: full base life, base attack
                    // and the card's bufs.
                    Minion minion = CreateMinion(defender.Card);

                    AddChange(new StateChange()
                    {
                        Side = side,
                        ChangeType = StateChangeType.Animate,
                        Value = freePosition,
                        Minion = minion
                    });

                    WeatherLogic.OnMinionSpawn(side, freePosition);
                }

                // A card goes to the graveyard only when it did not come back.
                if (defender.Card != null && !animate)
                {
                    AddChange(new StateChange()
                    {
                        ChangeType = StateChangeType.GraveYardCard,
                        Side = side,
                        Card = defender.Card
                    });
                }
            }
            else
            {
                // A surviving minion's life drops by the damage. The buf logics' OnDamageRecieved
                // hooks below run even when the damage was 0.
                if (damage > 0)
                {
                    AddChange(new StateChange()
                    {
                        ChangeType = StateChangeType.MinionDamage,
                        Side = side,
                        Index = index,
                        Value = defender.Live - damage,
                        Amount = damage,
                        Group = group
                    });
                }

                if (list != null)
                {
                    foreach (var logic in list)
                    {
                        logic.OnDamageRecieved(side, index, allowRetalite, fromMinion);
                    }
                }
            }


            return damage;
        }

        /// <summary>
        /// Makes the minion at a slot attack the opposing minion at the same index. It attacks the
        /// opposing player instead when that slot is empty or the attacker is Siege. An empty slot,
        /// zero attack, or a card type that cannot attack does nothing.
        /// </summary>
        internal void OnMinionAttack(PlayerSide side, int index, bool allowRetalite)
        {
            Player player = GetPlayer(side);
            Minion attacker = player.Minions[index];

            if (attacker == null)
                return;

            var list = BufLogicFactory.GetAll(this, attacker);

            Player otherPlayer = GetOpositePlayer(side);
            Minion defender = otherPlayer.Minions[index];

            if (attacker.Attack == 0 || !attacker.CardType.CanAttack())
                ; //Nothing to do
            else if (defender == null || attacker.AttackType == AttackType.Siege)
            {
                MinionAttakPlayer(side, index, attacker, otherPlayer);
                if (State.GameOver)
                    return;
            }
            else
            {
                // This change object is already in Changes; its Value is filled in after the hits
                // below, with 1 if any hit did damage and 0 otherwise.
                var stateChange = new StateChange()
                {
                    ChangeType = StateChangeType.MinionAttack,
                    Side = side,
                    Index = index
                };
                AddChange(stateChange);

                bool anyDamage = false;

                // A minion strikes as many times as the highest AttackTimes among its buf logics,
                // or once if it has none.
                int attackTimes = 1;
                if (list != null && list.Any())
                {
                    attackTimes = list.Max(al => al.AttackTimes);
                }

                for (int i = 0; i < attackTimes; i++)
                {
                    // The defender is read again before each hit, so the strikes stop once the
                    // slot empties or its minion is dead.
                    defender = otherPlayer.Minions[index];

                    if (defender == null || defender.IsDead)
                    {
                        break;
                    }

                    int attack = attacker.Attack;

                    if (list.Any())
                    {
                        foreach (var logic in list)
                        {
                            attack = logic.AttackModifier(side, index, index, defender, attack);
                        }
                    }

                    // Only the final hit may allow retaliation. With AttackTimes 3, hits 0 and 1
                    // pass false and hit 2 passes allowRetalite.
                    bool allowRetaliteForAttack = allowRetalite && i == (attackTimes - 1);

                    int damage = DamageMinion(attacker.AttackType,
                        attack,
                        OtherSide(side),
                        index,
                        allowRetaliteForAttack, true, 1000, attacker);

                    if (damage > 0)
                    {
                        anyDamage = true;
                        foreach (var logic in list)
                        {
                            logic.OnDamage(side, index, damage);
                        }
                    }
                }
                
                stateChange.Value = anyDamage ? 1 : 0;
            }
        }

        /// <summary>
        /// Returns the lowest slot in the run of empty slots at the end of the row, counting only
        /// slots after indexStart, or -1 if slot 5 is occupied. Example: with slots 2 and 3 filled
        /// and 4 and 5 empty, a start of 1 yields 4.
        /// </summary>
        private int GetFreePosition(PlayerSide side, int indexStart)
        {
            int position = -1;
            Player player = GetPlayer(side);

            for (int i = 5; i > indexStart; i--)
            {
                if (player.Minions[i] == null)
                {
                    position = i;
                }
                else
                {
                    return position;
                }
            }

            return position;
        }

		/// <summary>
		/// A direct hit lowers the defending player's life by the attacker's attack. An attack at
		/// or above the remaining life sets it to 0 and makes the attacker's side the winner.
		/// Example: life 5, attack 3 leaves 2; attack 5 ends the game.
		/// </summary>
		private void MinionAttakPlayer(PlayerSide attackerSide, int index, Minion attacker, Player defenderPlayer)
		{
			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.MinionAttack,
				Side = attackerSide,
				Index = index,
				Value = 1
			});

			if (attacker.Attack >= defenderPlayer.Live)
			{
				AddChange(new StateChange()
				{
					ChangeType = StateChangeType.Live,
					Side = defenderPlayer.Side,
					Value = 0
				});

				AddChange(new StateChange()
				{
					ChangeType = StateChangeType.GameOver,
					Value = State.WaveId,
					Side = attackerSide
				});

			}
			else
			{
				AddChange(new StateChange()
				{
					ChangeType = StateChangeType.Live,
					Side = defenderPlayer.Side,
					Value = defenderPlayer.Live - attacker.Attack
				});
			}
		}

		/// <summary>
		/// Takes 2 life from both players, with a floor of 0, and then checks for the end of the
		/// game.
		/// </summary>
		private void DamageAll()
		{
			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Apocalipsis,
				Value = 2
			});

			Player player = GetPlayer(PlayerSide.Bottom);
			if (player.Live < 2)
				AddChange(new StateChange() { ChangeType = StateChangeType.Live, Side = PlayerSide.Bottom, Value = 0 });
			else
				AddChange(new StateChange() { ChangeType = StateChangeType.Live, Side = PlayerSide.Bottom, Value = player.Live - 2 });


			player = GetPlayer(PlayerSide.Top);
			if (player.Live < 2)
				AddChange(new StateChange() { ChangeType = StateChangeType.Live, Side = PlayerSide.Top, Value = 0 });
			else
				AddChange(new StateChange() { ChangeType = StateChangeType.Live, Side = PlayerSide.Top, Value = player.Live - 2 });

			CheckGameOver();
			CheckGameOver();
		}

		/// <summary>
		/// Runs the start of the turn for the side in State.Turn. The cache is reset first, so
		/// GetCurrentPlayer reflects the new turn.
		/// </summary>
		private void OnStartTurn() 
		{
			State.TurnNumber++;
			ResetCachedVariables();
			Player player = GetCurrentPlayer();

			// From turn 40 onward, both players lose 2 life at the start of every turn.
			if (State.TurnNumber >= 40)
			{
				DamageAll();
			}

			// Day and night flip only when Bottom's turn starts, so each full round is one day or
			// one night. The day or night buf and stack events run after the flip and match the
			// new state.
			if (player.Side == PlayerSide.Bottom)
			{
				if (State.DayLight == DayLightState.Day)
				{
					AddChange(new StateChange()
					{
						ChangeType = StateChangeType.DayLight,
						Value = (int)DayLightState.Night
					});
				}
				else
				{
					AddChange(new StateChange()
					{
						ChangeType = StateChangeType.DayLight,
						Value = (int)DayLightState.Day
					});
				}

				RunBufLogics(State.DayLight == DayLightState.Day ? LogicEvent.OnDay : LogicEvent.OnNight);
				RunStackLogic(State.DayLight == DayLightState.Day ? LogicEvent.OnDay : LogicEvent.OnNight);
			}

			// Each turn adds 2 mana on top of what is left over.
			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Mana,
				Side = player.Side,
				Value = player.Mana + 2
			});

			GiveCard(player.Side);
			RunBufLogics(LogicEvent.StartTurn);

			WeatherLogic.Activate();
			// The WeatherRounds change is applied before the check below, so it reads the
			// decremented value. With 1 round left, the count drops to 0 and the weather is reset
			// to value 0 with 0 rounds.
			if (State.WeatherRounds  > 0)
			{
				AddChange(new StateChange() { ChangeType = StateChangeType.WeatherRounds, Value = State.WeatherRounds - 1 });
				if (State.WeatherRounds <= 0)
					AddChange(new StateChange()
					{
						ChangeType = StateChangeType.Weather,
						Value = 0,
						Amount = 0
					});
			}

			if (ContainsHoles())
				Shrink();

			CheckGameOver();
		}

		#region Buffs

		/// <summary>
		/// Fetches the logic for whatever State.Weather holds at the moment, so it follows weather
		/// changes immediately.
		/// </summary>
		protected WeatherLogic WeatherLogic
		{
			get { return WeatherLogicFactory.GetLogic(this, this.State.Weather); }
		}

		/// <summary>
		/// Only the OnDay and OnNight events have stack handlers; any other event is ignored here.
		/// </summary>
		private void RunStackMinionLogic(LogicEvent logicEvent, PlayerSide side, Minion minion)
		{
            var list = BufLogicFactory.GetAll(this, minion);

			foreach (var logic in list)
			{
				switch (logicEvent)
				{
					case LogicEvent.OnDay:
						logic.OnDayInStack(side, minion);
						break;
					case LogicEvent.OnNight:
						logic.OnNightInStack(side, minion);
						break;
				}
			}
		}

		/// <summary>
		/// Shallow copy: the new list holds the same Minion objects.
		/// </summary>
		public static List<Minion> Clone(List<Minion> list)
		{
			var copy = new List<Minion>();
			copy.AddRange(list);

			return copy;
		}

		/// <summary>
		/// Iterates over copies of the stacks, so handlers can move minions into or out of a stack
		/// without breaking the loop.
		/// </summary>
		private void RunStackLogic(LogicEvent logicEvent)
		{
			foreach (var minion in Clone(State.TopStack))
			{
				RunStackMinionLogic(logicEvent, PlayerSide.Top, minion);
			}
			foreach (var minion in Clone(State.BottomStack))
			{
				RunStackMinionLogic(logicEvent, PlayerSide.Bottom, minion);
			}
		}

		/// <summary>
		/// For each slot index, the top minion is handled before the bottom one. Minions without
		/// bufs are skipped. Slots are read again on every pass, so changes made by earlier
		/// handlers are visible to later slots.
		/// </summary>
		private void RunBufLogics(LogicEvent logicEvent)
		{
			for (int i = 0; i < Const.MAX_MINIONS; i++)
			{
				Minion minion = Top.Minions[i];
				if (minion != null && minion.Bufs != null && minion.Bufs.Count > 0)
				{
                    var list = BufLogicFactory.GetAll(this, minion);
					foreach (var logic in list)
					{
						logic.RunEvent(logicEvent, PlayerSide.Top, minion, i);
					}
				}

				minion = Bottom.Minions[i];
				if (minion != null && minion.Bufs != null && minion.Bufs.Count > 0)
				{
                    var list = BufLogicFactory.GetAll(this, minion);
					foreach (var logic in list)
					{
						logic.RunEvent(logicEvent, PlayerSide.Bottom, minion, i);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Records the change and applies it to State at once. Later logic in the same call depends
		/// on this, for example the GameOver flag that CheckGameOver reads.
		/// </summary>
		internal void AddChange(StateChange change)
		{
			Changes.Add(change);
			ApplyChange(change);
		}

		/// <summary>
		/// Sets up a new game: Bottom takes the first turn, starting at night; both sides get
		/// starting mana and full life, and Top draws a card. The OnStartTurn call then moves to
		/// turn 1, switches to day, and gives Bottom 2 more mana and a card.
		/// </summary>
		public void StartGame()
		{
            State.TurnNumber = 0;
			State.DayLight = DayLightState.Night;

			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Turn,
				Side = PlayerSide.Bottom
			});

			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Mana,
				Side = PlayerSide.Top,
				Value = Const.STARTING_MANA
			});

			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Mana,
				Side = PlayerSide.Bottom,
				Value = Const.STARTING_MANA
			});

			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Live,
				Side = PlayerSide.Top,
				Value = State.TopMaxLive
			});

			AddChange(new StateChange()
			{
				ChangeType = StateChangeType.Live,
				Side = PlayerSide.Bottom,
				Value = State.BottomMaxLive
			});

			GiveCard(PlayerSide.Top);
			OnStartTurn();
		}

		/// <summary>
		/// Tries to put a damage-over-time buf on a minion and returns whether it took hold. It
		/// deals no damage itself: the modified DOT damage only decides whether the buf is added.
		/// An empty slot, a buf the minion already has, Immune, or poison on a Tree returns false.
		/// </summary>
		internal bool ApplyDOT(Buf buf, PlayerSide side, int index)
		{
			Minion minion = GetPlayer(side).Minions[index];
			if (minion == null)
				return false;

			// The base DOT damage is passed through the target's buf logics with no attacker, the
			// same way DamageMinion does.
			int damage = buf.DotAttack();

            var list = BufLogicFactory.GetAll(this, minion);
            if (list.Any())
            {
                foreach (var logic in list)
                {
                    damage = logic.DamageModifier(null, buf.DotAttackType(), side, index, damage);
                }
            }

			if (minion.Bufs != null && (minion.Bufs.Contains(buf) || minion.Bufs.Contains(Buf.Immune)))
				return false;

			if (minion.CardType == CardType.Tree && (buf == Buf.Poisoned || buf == Buf.Poisoned2))
				return false;

	
				if (damage > 0)
				{
					AddChange(new StateChange()
					{
						ChangeType = StateChangeType.BufAdd,
						Side = side,
						Value = (int)buf,
						Index = index
					});
				}

            return damage > 0;
        }

        /// <summary>
        /// Moves each minion left to its compacted index with Relocate changes, keeping the order.
        /// Example: [null, A, null, B] moves A from 1 to 0 and B from 3 to 1. Each target slot is
        /// empty by the time its move is applied, because earlier minions have already left.
        /// </summary>
        private void Shrink(PlayerSide side)
        {
            Player player = GetPlayer(side);
            var list = player.Minions.ToList();
            // The list copy taken above keeps the original indexes while Relocate changes
            // rearrange player.Minions.
            var shrinked = player.Minions.Where(m => m != null).ToList();
            for(int i=0; i< shrinked.Count; i++)
            {
                int index = list.IndexOf(shrinked[i]);
                if (index != i)
                {
                    AddChange(new StateChange()
                    {
                        ChangeType = StateChangeType.Relocate,
                        Side = player.Side,
                        Index = index,
                        Value = i
                    });
                }
            }
        }

        /// <summary>
        /// True when either row has an occupied slot right after an empty one, such as [A, null,
        /// B]. [A, B, null] is not a gap.
        /// </summary>
        private bool ContainsHoles()
        {
            for (int i = 1; i < Const.MAX_MINIONS; i++)
            {
                if (State.TopMinions[i] != null && State.TopMinions[i - 1] == null)
                    return true;
                if (State.BottomMinions[i] != null && State.BottomMinions[i - 1] == null)
                    return true;
            }

            return false;
        }

        private void Shrink()
        {
            Shrink(PlayerSide.Top);
            Shrink(PlayerSide.Bottom);
        }

		/// <summary>
		/// Applies one change to State. It is the only place State is changed when changes go
		/// through AddChange. Types with no case (DoubleDamage, OneShot, Apocalipsis, MinionAttack)
		/// are only recorded in Changes.
		/// </summary>
		public void ApplyChange(StateChange change)
		{
			Player player = null;
			switch (change.ChangeType)
			{
				// Resets the cached players so the next access to Top or Bottom builds fresh
				// Player objects for the new turn.
				case StateChangeType.Turn:
					State.Turn = change.Side;
					ResetCachedVariables();
					break;

				case StateChangeType.Mana:
					player = GetPlayer(change.Side);
					player.Mana = change.Value;
					break;

				case StateChangeType.HandRemove:
					player = GetPlayer(change.Side);
					int index = player.Hand.FindIndex(c => c.Id == change.CardId);
					player.Hand.RemoveAt(index);
					break;

				case StateChangeType.Spawn:
				case StateChangeType.Animate:
					player = GetPlayer(change.Side);
					// The slot receives a new minion built from the card, so only the card's data
					// carries over from change.Minion.
					player.Minions[change.Value] = CreateMinion(change.Minion.Card);
					break;
				case StateChangeType.MinionAttack:
					break;

				case StateChangeType.Live:
					player = GetPlayer(change.Side);
					player.Live = change.Value;
					break;

				case StateChangeType.GameOver:
					this.State.GameOver = true;
					this.State.Winner = change.Side;
					break;
				case StateChangeType.MinionDead:
					player = GetPlayer(change.Side);
					// The minion cases below assume their slot holds a minion. BufAdd is the only
					// one that checks for null.
					player.Minions[change.Index] = null;
					break;
				case StateChangeType.MinionDamage:
					player = GetPlayer(change.Side);
					player.Minions[change.Index].Live = change.Value;
					break;
				case StateChangeType.GraveYardCard:
					player = GetPlayer(change.Side);
					player.Grave.Add(change.Card);
					break;
				// The card must still be in the deck; First throws if no card has that Id.
				case StateChangeType.GiveCard:
					player = GetPlayer(change.Side);
					Card card = player.Deck.First(c => c.Id == change.CardId);
					player.Deck.Remove(card);
					player.Hand.Add(card);
					break;
				case StateChangeType.DayLight:
					State.DayLight = (DayLightState)change.Value;
					break;
				case StateChangeType.MinionHeal:
					player = GetPlayer(change.Side);
					player.Minions[change.Index].Live = change.Value;
					break;
				// Moves the minion from slot Index to slot Value and empties Index. The target
				// slot is overwritten.
				case StateChangeType.Relocate:
					player = GetPlayer(change.Side);
					player.Minions[change.Value] = player.Minions[change.Index];
					player.Minions[change.Index] = null;
					break;
				case StateChangeType.Resurrect:
					player = GetPlayer(change.Side);
					// Index here is a position in the graveyard list. The card goes to the end of
					// the deck.
					Card card2 = player.Grave[change.Index];
					player.Grave.RemoveAt(change.Index);
					player.Deck.Add(card2);
					break;
				case StateChangeType.AttackGain:
					player = GetPlayer(change.Side);
					player.Minions[change.Index].Attack = change.Value;
					break;
				case StateChangeType.BufAdd:
					player = GetPlayer(change.Side);
					Minion minion = player.Minions[change.Index];
					if (minion != null)
					{
						if (minion.Bufs == null)
							minion.Bufs = new List<Buf>();
						minion.Bufs.Add((Buf)change.Value);
					}
					break;
				case StateChangeType.BufRemove:
					player = GetPlayer(change.Side);
					player.Minions[change.Index].Bufs.Remove((Buf)change.Value);
					break;
				// Amount carries the number of weather rounds; a change with value 0 and amount 0
				// clears the weather.
				case StateChangeType.Weather:
					this.State.Weather = (Weather)change.Value;
                    this.State.WeatherRounds = change.Amount;
					break;
				case StateChangeType.WeatherRounds:
					this.State.WeatherRounds = change.Value;
					break;
				// Sets current life from Value and starting life from Amount.
				case StateChangeType.MinionHealthChange:
					player = GetPlayer(change.Side);
					player.Minions[change.Index].Live = change.Value;
                    player.Minions[change.Index].SettingsLive = change.Amount;
					break;
				case StateChangeType.MoveToStack:
					player = GetPlayer(change.Side);
					player.Stack.Add(player.Minions[change.Index]);
					player.Minions[change.Index] = null;
					break;
				case StateChangeType.MoveFromStack:
					player = GetPlayer(change.Side);
					// Finds the stacked minion by its card Id and puts it back at slot Index.
					Minion stackMinion = player.Stack.First(sm => sm.Card.Id == change.CardId);
					player.Stack.Remove(stackMinion);
					player.Minions[change.Index] = stackMinion;
					break;
				// Amount carries the new attack type as its integer value.
				case StateChangeType.MinionAttackChange:
					player = GetPlayer(change.Side);
					player.Minions[change.Index].Attack = change.Value;
                    player.Minions[change.Index].AttackType = (AttackType)change.Amount;
					break;
				default:
					break;
			}
		}
	}


	/// <summary>
	/// Per-instance state of a minion on the board or in a stack. Live and Attack change during
	/// play, while SettingsLive keeps the starting life.
	/// </summary>
	[Serializable]
	public class Minion
	{
		public List<Buf> Bufs;
		public Card Card;
		public int Live;
		public int Attack;
		public AttackType AttackType;
		public CardType CardType;
        public int SettingsLive;
		public string Face;

		/// <summary>
		/// Counts as dead only when Live is below 0; a minion at exactly 0 is not dead by this
		/// test.
		/// </summary>
		public bool IsDead
		{
			get { return this.Live < 0; }
		}

		public Minion()
		{
		}
	}
}
