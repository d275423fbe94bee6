/*
 * Each test builds a fresh game, either from a Demo deck or from the Board helpers NewGame, Place,
 * InHand, Minion and Card, and drives it through Logic or RandomLogic. It then asserts on the
 * resulting State, and for refused moves on Changes. No state is shared between tests. The replay
 * test relies on Changes recording every step, so that ApplyChange over a fresh copy of the same
 * deck rebuilds the finished game. The CardCost theory pins the upgrade tables at levels 1 and 12
 * and checks that levels 0 and 13 are rejected.
 */
using System;
using System.Linq;
using CCGCommonEntities.AI;
using CCGCommonEntities.Artefacts;
using CCGCommonEntities.StandAlone;
using CCGCommonEntities.Weathers;
using Xunit;
using static CCGCommonEntities.Tests.Board;

namespace CCGCommonEntities.Tests
{
    /// <summary>
    /// One test for each job of the library, through Logic as the game server calls it.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void StartGame_GivesBottomTheFirstTurnByDay()
        {
            var state = Demo.CreateHealersDeck();
            // TopLive is lowered before the start so the assertion of 20 afterwards shows that
            // StartGame resets both lives rather than keeping the stored value.
            state.TopLive = 1;
            var logic = new Logic(state);

            logic.StartGame();

            Assert.Equal(Bottom, state.Turn);
            Assert.Equal(DayLightState.Day, state.DayLight);
            // Bottom moves first and starts with 4 mana, Top with 2.
            Assert.Equal((2, 4), (state.TopMana, state.BottomMana));
            Assert.Equal((20, 20), (state.TopLive, state.BottomLive));
            Assert.Equal(new[] { 7 }, Ids(state.TopHand));
            Assert.Equal(new[] { 1 }, Ids(state.BottomHand));
        }

        [Fact]
        public void PlayCard_SpawnsTheMinionIntoTheFirstFreeSlot_AndRefusesWhatCannotBePlayed()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(1, 1));
            // The fresh game has 10 mana, as its printed state at the end of the file shows, so a
            // cost of 4 should leave 6.
            var card = InHand(logic, Card(3, 5, 4, Buf.Block));

            logic.PlayCard(card);

            // Slot 0 is already taken, so the new minion must land in slot 1, the first free one.
            var minion = logic.State.BottomMinions[1];
            Assert.Empty(logic.State.BottomHand);
            Assert.Equal(6, logic.State.BottomMana);
            Assert.Same(card, minion.Card);
            Assert.Equal((3, 5, 5), (minion.Attack, minion.Live, minion.SettingsLive));
            Assert.Equal(new[] { Buf.Block }, minion.Bufs);

            // Three refusals follow. The card costing 7 exceeds the 6 mana left. The fire ball
            // targets an enemy minion while Top has none. The last card comes after slots 2 to 5
            // are filled, leaving no free slot.
            var dear = InHand(logic, Card(1, 1, 7));
            var fireBall = InHand(logic, new Card() { Id = 1, CardType = CardType.Magic, Magic = Magic.Magic.FireBall, TargetType = CastTargetType.EnemyMinion, Cost = 1 });
            for (var i = 2; i < 6; i++)
                Place(logic, Bottom, i, Minion(1, 1));
            var noRoom = InHand(logic, Card(1, 1));
            // Changes is counted first so the test can show that refused plays record nothing, and
            // that all three cards stay in hand.
            var count = logic.Changes.Count;
            Assert.False(logic.CanPlay(dear));
            Assert.False(logic.CanPlay(fireBall));
            Assert.False(logic.CanPlay(noRoom));
            logic.PlayCard(dear);
            logic.PlayCard(fireBall);
            logic.PlayCard(noRoom);
            Assert.Equal(count, logic.Changes.Count);
            Assert.Equal(3, logic.State.BottomHand.Count);
        }

        [Fact]
        public void EndTurn_MinionsAttack_TheDeadLeave_TheRestCloseUp_AndTheTurnPasses()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(3, 9));
            Place(logic, Bottom, 1, Minion(1, 9));
            Place(logic, Bottom, 2, Minion(2, 9));
            // This siege minion in slot 3 faces a living Top minion, yet its 4 damage goes to the
            // Top player while sieged keeps all 5 life.
            Place(logic, Bottom, 3, Minion(4, 9)).AttackType = AttackType.Siege;
            // Each Bottom minion strikes the slot opposite it. Attack 3 kills dead (3 life),
            // attack 1 takes hit from 5 to 4, and attack 2 in slot 2 finds no minion opposite and
            // hits the player. That gives 20 - 2 - 4 = 14 for TopLive.
            var dead = Place(logic, Top, 0, Minion(0, 3));
            var hit = Place(logic, Top, 1, Minion(0, 5));
            var sieged = Place(logic, Top, 3, Minion(0, 5));

            logic.EndTurn();

            var state = logic.State;
            Assert.Equal(new[] { dead.Card.Id }, Ids(state.TopGrave));
            // After dead goes to the grave, the survivors close up to the left: hit moves from
            // slot 1 to slot 0 and sieged from slot 3 to slot 1.
            Assert.Equal(new[] { hit, sieged, null, null, null, null }, state.TopMinions);
            Assert.Equal((4, 5), (hit.Live, sieged.Live));
            Assert.Equal(20 - 2 - 4, state.TopLive);
            Assert.Equal(Top, state.Turn);
            // Passing the turn gives Top 12 mana and one drawn card.
            Assert.Equal(12, state.TopMana);
            Assert.Single(state.TopHand);
        }

        [Fact]
        public void IceSpikes_HitsEveryEnemyMinionWithoutFlying()
        {
            var logic = NewGame();
            var own = Place(logic, Bottom, 0, Minion(0, 5));
            var plain = Place(logic, Top, 0, Minion(0, 5));
            var flying = Place(logic, Top, 1, Minion(0, 5, Buf.Flying));
            var card = InHand(logic, new Card() { Id = 1, CardType = CardType.Magic, Magic = Magic.Magic.IceSpikes, Attack = 2, Cost = 1 }.Clone());

            logic.PlayCard(card);

            // Ice spikes with Attack 2 take plain from 5 to 3, skip the flying minion and the own
            // side, and the spent card goes to Bottom's grave.
            Assert.Equal((3, 5, 5), (plain.Live, flying.Live, own.Live));
            Assert.Equal(new[] { 1 }, Ids(logic.State.BottomGrave));
        }

        [Fact]
        public void Equipment_SwordRaisesAttack_DoubleForADruidAtNight_ShieldBlocksByAttack()
        {
            // The game is set at night so the sword's bonus on the Druid-faced minion is doubled.
            var logic = NewGame(Bottom, DayLightState.Night);
            var druidCard = Minion(1, 5);
            druidCard.Face = "Druid";
            var druid = Place(logic, Bottom, 0, druidCard);
            var soldier = Place(logic, Bottom, 1, Minion(1, 5));
            Place(logic, Top, 0, Minion(0, 5));
            Place(logic, Top, 1, Minion(0, 5));
            Place(logic, Top, 2, Minion(0, 5));
            var swordCard = new Card() { Id = 1, Face = "Sword", CardType = CardType.Artifact, Artefact = Artefact.Sword, TargetType = CastTargetType.FriendlyMinionNoOfside, Attack = 2 };
            Func<Card> sword = () => InHand(logic, swordCard.Clone());
            var shield = InHand(logic, new Card() { Id = 2, CardType = CardType.Artifact, Artefact = Artefact.Shield, TargetType = CastTargetType.FriendlyMinion, Attack = 3 });

            logic.PlayCard(sword(), 0);
            logic.PlayCard(sword(), 1);
            logic.PlayCard(shield, 1);

            // With attack 2, the sword gives the soldier 1 + 2 = 3 and the druid at night 1 + 4 =
            // 5. The shield's attack of 3 becomes a Block3 buf.
            Assert.Equal((5, 3), (druid.Attack, soldier.Attack));
            Assert.Equal(new[] { Buf.Block3 }, soldier.Bufs);
            // Slots 2 and 3 hold no Bottom minion, so the sword has no valid target there.
            Assert.False(logic.CanPlay(sword(), 2));
            Assert.False(logic.CanPlay(sword(), 3));
        }

        [Fact]
        public void MeteorShower_HitsEveryMinionOnTurnStart_UntilItsRoundsRunOut()
        {
            var logic = NewGame();
            var bottom = Place(logic, Bottom, 0, Minion(0, 9));
            var top = Place(logic, Top, 0, Minion(0, 9));
            var card = InHand(logic, new Card() { Id = 1, CardType = CardType.Weather, Weather = Weather.MeteorShower2, Live = 1 });

            logic.PlayCard(card);
            logic.EndTurn();

            // One end of turn costs both sides' minions 2 life, from 9 to 7, and clears the
            // weather with its rounds back to 0. The next end of turn leaves them unchanged.
            Assert.Equal((7, 7), (bottom.Live, top.Live));
            Assert.Equal((Weather.None, 0), (logic.State.Weather, logic.State.WeatherRounds));
            logic.EndTurn();
            Assert.Equal((7, 7), (bottom.Live, top.Live));
        }

        [Fact]
        public void Bufs_BlockTakesOneOffAPhysicalHit_ArcheryDoublesAgainstInfantry()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Typed(Minion(2, 9, Buf.Archery), AttackType.Arrow));
            Place(logic, Bottom, 1, Minion(3, 9));
            var infantry = Place(logic, Top, 0, Minion(0, 10, Buf.Infantry));
            var blocker = Place(logic, Top, 1, Minion(0, 10, Buf.Block));

            logic.EndTurn();

            // The archer's 2 doubles to 4 against infantry, taking it from 10 to 6. Block takes
            // one off the plain 3, so the blocker goes from 10 to 8.
            Assert.Equal((6, 8), (infantry.Live, blocker.Live));
        }

        [Fact]
        public void ApplyChange_ReplaysTheRecordedGameOverAFreshStartingState()
        {
            // A random game runs for at most 1000 moves or until it is over. The replay needs Demo
            // to build the same starting state on each call and Changes to hold every outcome of
            // the random play.
            var logic = new RandomLogic(Demo.Create4SpearsDeck());
            logic.StartGame();
            for (var i = 0; i < 1000 && !logic.State.GameOver; i++)
                logic.RandomMove();

            var replay = new Logic(Demo.Create4SpearsDeck());
            foreach (var change in logic.Changes)
                replay.ApplyChange(change);

            Assert.True(replay.State.GameOver);
            Assert.Equal(Snapshot(logic.State), Snapshot(replay.State));
        }

        [Fact]
        public void KillCurrentPlayer_TheSideToMoveGivesUpAndTheOtherWins()
        {
            var logic = new Logic(Demo.CreateHealersDeck());
            logic.StartGame();

            // Bottom is the side to move after StartGame, so its life drops to 0 and Top is
            // declared winner.
            logic.KillCurrentPlayer();

            Assert.Equal((0, 20), (logic.State.BottomLive, logic.State.TopLive));
            Assert.True(logic.State.GameOver);
            Assert.Equal(Top, logic.State.Winner);
        }

        [Fact]
        public void RandomMove_PlaysOneAffordableCard_AndEndsTheTurnBelowFourMana()
        {
            var logic = new RandomLogic(Demo.CreateHealersDeck());
            logic.StartGame();

            // In the healers deck, Bottom plays card 1 into slot 0 and, with its mana then below
            // four, ends the turn.
            logic.RandomMove();
            Assert.Equal(1, logic.State.BottomMinions[0].Card.Id);
            Assert.Equal(Top, logic.State.Turn);

            var cheap = new RandomLogic(NewGame().State);
            // A cost of 3 takes 10 mana to 7, which is not below four, so Bottom keeps the turn.
            InHand(cheap, Card(1, 1, 3));
            cheap.RandomMove();
            Assert.Equal((7, Bottom), (cheap.State.BottomMana, cheap.State.Turn));

            var poor = new RandomLogic(NewGame().State);
            // A cost of 11 exceeds the 10 mana, so nothing is played, the turn passes and the card
            // stays in hand.
            var dear = InHand(poor, Card(1, 1, 11));
            poor.RandomMove();
            Assert.Equal(Top, poor.State.Turn);
            Assert.Contains(dear, poor.State.BottomHand);

            var full = new RandomLogic(NewGame().State);
            // With all six slots full the minion card cannot be played, so the move only ends the
            // turn.
            for (var i = 0; i < 6; i++)
                Place(full, Bottom, i, Minion(0, 9));
            InHand(full, Card(1, 1));
            full.RandomMove();
            Assert.Equal(Top, full.State.Turn);
        }

        [Fact]
        public void DemoDecks_ArePlayedToAWinner()
        {
            foreach (var state in new[] { Demo.CreateHealersDeck(), Demo.Create4SpearsDeck() })
            {
                var logic = new RandomLogic(state);
                logic.StartGame();
                for (var i = 0; i < 1000 && !state.GameOver; i++)
                    logic.RandomMove();

                Assert.True(state.GameOver);
                Assert.NotNull(state.Winner);
                // The loser, the side other than Winner, must end at exactly 0 life.
                Assert.Equal(0, state.Winner == Top ? state.BottomLive : state.TopLive);
            }
        }

        [Theory]
        [InlineData(CardRarity.Common, 1, 10000, 10, 100000)]
        [InlineData(CardRarity.Rare, 1, 2500, 50, 125000)]
        [InlineData(CardRarity.Epic, 1, 400, 100, 200000)]
        [InlineData(CardRarity.Legendary, 1, 25, 500, 500000)]
        public void CardCost_GivesTheUpgradeTablesAtLevelOneAndTwelve(CardRarity rarity, int count1, int count12, int cost1, int cost12)
        {
            Assert.Equal((count1, count12), (CardCost.UpgradeCardsCount(rarity, 1), CardCost.UpgradeCardsCount(rarity, 12)));
            Assert.Equal((cost1, cost12), (CardCost.UpgradeCardsCost(rarity, 1), CardCost.UpgradeCardsCost(rarity, 12)));
            // Levels outside 1 to 12 must throw for both tables.
            foreach (var level in new[] { 0, 13 })
            {
                Assert.Throws<ApplicationException>(() => CardCost.UpgradeCardsCount(rarity, level));
                Assert.Throws<ApplicationException>(() => CardCost.UpgradeCardsCost(rarity, level));
            }
        }

        [Fact]
        public void State_FindsCardsInHandsThenDecksThenGraves_AndPrintsBothPlayers()
        {
            var state = NewGame().State;
            var inHand = Card(0, 1);
            // inDeck and inGrave share Id 5, so FindCard(5) returning the deck copy shows decks
            // are searched before graves.
            var inDeck = Card(0, 1).WithId(5);
            var inGrave = Card(0, 1).WithId(5);
            var onlyInGrave = Card(0, 1);
            state.BottomHand.Add(inHand);
            state.TopDeck.Add(inDeck);
            state.TopGrave.Add(inGrave);
            state.BottomGrave.Add(onlyInGrave);

            Assert.Same(inHand, state.FindCard(inHand.Id));
            Assert.Same(inHand, state.FindCardInHands(inHand.Id));
            Assert.Same(inDeck, state.FindCard(5));
            Assert.Same(onlyInGrave, state.FindCard(onlyInGrave.Id));
            // FindCardInHands looks only in hands, so a card held only in a grave is not found.
            Assert.Null(state.FindCardInHands(onlyInGrave.Id));
            Assert.Null(state.FindCard(1));
            state.BottomHand.Clear();
            // With both hands empty, each side prints empty brackets, Top before Bottom.
            Assert.Equal("Top 10/20 [] Bottom 10/20 []", state.ToString());
        }
    }
}
