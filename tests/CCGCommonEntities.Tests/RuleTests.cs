/*
 * Checks single game rules by building a board with the Board helpers, running one EndTurn or
 * PlayCard on a Logic, and comparing lives, bufs, graves and recorded changes with worked numbers.
 * NewGame gives Bottom the turn unless told otherwise, so minions Bottom places attack Top on
 * EndTurn, and InHand puts a card in the hand of whoever has the turn. Each test builds its own
 * Logic, so no state is shared between them.
 */
using System;
using System.Linq;
using CCGCommonEntities.Artefacts;
using CCGCommonEntities.Weathers;
using Xunit;
using static CCGCommonEntities.Tests.Board;

namespace CCGCommonEntities.Tests
{
    /// <summary>
    /// The rules that the jobs rest on: damage, bufs, revival, weather, the end of the game and the
    /// factories' errors.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each spell card gets Id 1 and aims at an enemy minion; PlayCard's second argument picks
        /// that minion's slot.
        /// </summary>
        private static Card Spell(Magic.Magic magic, int attack)
        {
            return new Card() { Id = 1, CardType = CardType.Magic, Magic = magic, Attack = attack, TargetType = CastTargetType.EnemyMinion };
        }

        [Fact]
        public void Damage_TypeBonuses_DeathScythe_AndDamageEqualToLiveKills()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Typed(Minion(1, 9), AttackType.HolyMagic));
            Place(logic, Bottom, 1, Typed(Minion(1, 9), AttackType.DeathScythe));
            // Each attacker faces the Top minion in the same slot.
            Place(logic, Bottom, 2, Minion(3, 9));
            Place(logic, Bottom, 3, Typed(Minion(1, 9), AttackType.Fire));
            var undead = Place(logic, Top, 0, Typed(Minion(0, 5), AttackType.Physical, CardType.Undead));
            var scythed = Place(logic, Top, 1, Minion(0, 50));
            var equal = Place(logic, Top, 2, Minion(0, 3));
            var tree = Place(logic, Top, 3, Typed(Minion(0, 5), AttackType.Physical, CardType.Tree));

            logic.EndTurn();

            // An attack of 1 takes 3 from the undead against holy magic and 3 from the tree
            // against fire, so both drop from 5 to 2.
            Assert.Equal((2, 2), (undead.Live, tree.Live));
            // The death scythe kills a 50-life minion outright, and 3 damage against 3 life is
            // lethal. The grave keeps that order: slot 1 first, then slot 2.
            Assert.Equal(new[] { scythed.Card.Id, equal.Card.Id }, Ids(logic.State.TopGrave));
            // The survivors are expected to close up to the left, so the tree moves from slot 3 to
            // slot 1.
            Assert.Equal(new[] { undead, tree }, logic.State.TopMinions.Take(2));
        }

        [Fact]
        public void Spells_FireBallSplashesHalf_LightningHitsOneSlot_PotionHealsWithTheWeatherBonusUpToFullLife()
        {
            var logic = NewGame();
            var target = Place(logic, Top, 0, Minion(0, 9));
            var neighbour = Place(logic, Top, 1, Minion(0, 9));
            var far = Place(logic, Top, 2, Minion(0, 9));
            var wounded = Place(logic, Bottom, 0, Minion(0, 6));
            var scratched = Place(logic, Bottom, 1, Minion(0, 6));
            wounded.Live = 1;
            scratched.Live = 5;
            logic.State.Weather = Weather.HealingRain2;

            // A fire ball of 5 on slot 0 leaves 9 - 5 = 4, and its neighbour takes half, rounded
            // down: 9 - 2 = 7. Lightning of 3 hits only slot 2: 9 - 3 = 6.
            logic.PlayCard(InHand(logic, Spell(Magic.Magic.FireBall, 5)), 0);
            logic.PlayCard(InHand(logic, Spell(Magic.Magic.Lightning, 3)), 2);
            // Under HealingRain2, a potion of 2 heals the wounded minion from 1 to 5. The
            // scratched one stops at its full 6 instead of reaching 9.
            logic.PlayCard(InHand(logic, Spell(Magic.Magic.HealingPotion, 2)), 0);
            logic.PlayCard(InHand(logic, Spell(Magic.Magic.HealingPotion, 2)), 1);

            Assert.Equal((4, 7, 6), (target.Live, neighbour.Live, far.Live));
            Assert.Equal((5, 6), (wounded.Live, scratched.Live));
        }

        [Fact]
        public void Block_CutsPhysicalDamageToNoLessThanZero_ButNotMagic()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(1, 9));
            var blocked = Place(logic, Top, 0, Minion(0, 9, Buf.Block));

            // IceSpikes is cast without a target slot.
            logic.PlayCard(InHand(logic, new Card() { Id = 1, CardType = CardType.Magic, Magic = Magic.Magic.IceSpikes, Attack = 2 }));
            logic.EndTurn();

            // The physical attack of 1 is blocked down to 0, but the 2 magic damage still lands: 9
            // - 2 = 7.
            Assert.Equal(7, blocked.Live);
            Assert.Contains(logic.Changes, c => c.ChangeType == StateChangeType.BlockDamage && c.Index == 0);
        }

        [Fact]
        public void Flying_IsReachedOnlyByArrowsFlyersAndMagic()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(3, 9));
            Place(logic, Bottom, 1, Typed(Minion(2, 9, Buf.Archery), AttackType.Arrow));
            Place(logic, Bottom, 2, Minion(1, 9, Buf.Flying));
            var flyers = Enumerable.Range(0, 3).Select(i => Place(logic, Top, i, Minion(0, 9, Buf.Flying))).ToList();

            logic.EndTurn();

            // The plain attacker misses the flyer, leaving 9. The archer with an attack of 2 takes
            // it to 5, and the flying attacker deals 1, leaving 8.
            Assert.Equal(new[] { 9, 5, 8 }, flyers.Select(m => m.Live));
            Assert.Contains(logic.Changes, c => c.ChangeType == StateChangeType.FlyAwayFromDamage && c.Index == 0);
        }

        [Fact]
        public void TripleAttack_StrikesThreeTimes_AndRetaliateAnswersOnlyTheLast()
        {
            var logic = NewGame();
            var triple = Place(logic, Bottom, 0, Minion(1, 10, Buf.TripleAttack));
            var retaliator = Place(logic, Top, 0, Minion(2, 10, Buf.Retaliate));

            logic.EndTurn();

            // Three strikes of 1 take the retaliator from 10 to 7, and it answers once with 2,
            // taking the triple attacker from 10 to 8.
            Assert.Equal((7, 8), (retaliator.Live, triple.Live));
        }

        [Fact]
        public void DamageOverTime_BurnSetsBurned_BurnedAndPoisonedTickOnTheOwnersTurn_ImmuneIsSpared()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(1, 9, Buf.Burn));
            var burned = Place(logic, Top, 0, Minion(0, 10));
            var poisoned = Place(logic, Top, 1, Minion(0, 10, Buf.Poisoned));
            var immune = Place(logic, Top, 2, Minion(0, 10, Buf.Poisoned, Buf.Immune));

            logic.EndTurn();

            Assert.Contains(Buf.Burned, burned.Bufs);
            // The burned minion loses 1 to the attack and 1 to the burn tick once the turn passes
            // to Top. The poisoned minion loses 1, and the immune one keeps 10, since its slot has
            // no attacker.
            Assert.Equal(new[] { 8, 9, 10 }, new[] { burned.Live, poisoned.Live, immune.Live });
        }

        [Fact]
        public void PoisonRain_PoisonsTheBoardAndEachSpawn_ButNotTreesOrTheImmune()
        {
            var logic = NewGame();
            var plain = Place(logic, Top, 0, Minion(0, 9));
            var immune = Place(logic, Top, 1, Minion(0, 9, Buf.Immune));
            var tree = Place(logic, Top, 2, Typed(Minion(0, 9), AttackType.Physical, CardType.Tree));

            // The weather card's Live of 3 is its duration.
            logic.PlayCard(InHand(logic, new Card() { Id = 1, CardType = CardType.Weather, Weather = Weather.PoisonRain, Live = 3 }));
            // The minion is played with no slot argument and is expected to land in Bottom slot 0.
            logic.PlayCard(InHand(logic, Minion(0, 9)));

            Assert.Equal(new[] { Buf.Poisoned }, plain.Bufs);
            Assert.Equal(new[] { Buf.Poisoned }, logic.State.BottomMinions[0].Bufs);
            Assert.DoesNotContain(Buf.Poisoned, immune.Bufs);
            // A tree gains no bufs at all, so its list stays null rather than becoming empty.
            Assert.Null(tree.Bufs);
        }

        [Fact]
        public void HealAndRegenerate_HealOnTheOwnersTurnWithTheWeatherBonus_NeverPastFullLife()
        {
            // Top has the turn, so EndTurn hands it to Bottom, whose minions then heal or
            // regenerate.
            var logic = NewGame(Top);
            Place(logic, Bottom, 0, Minion(0, 5, Buf.Heal));
            var wounded = Place(logic, Bottom, 1, Minion(0, 6));
            var regenerating = Place(logic, Bottom, 2, Minion(0, 6, Buf.Regenerate));
            wounded.Live = 2;
            regenerating.Live = 5;
            logic.State.Weather = Weather.HealingRain1;
            logic.State.WeatherRounds = 3;

            logic.EndTurn();

            // With HealingRain1 the wounded minion gains 2, from 2 to 4, while the regenerating
            // one is capped at its full 6.
            Assert.Equal((4, 6), (wounded.Live, regenerating.Live));
        }

        [Fact]
        public void BerserkAndVampire_GainFromTheDamageTheyDeal()
        {
            var logic = NewGame();
            var berserk = Place(logic, Bottom, 0, Minion(2, 9, Buf.Berserk));
            var vampire = Place(logic, Bottom, 1, Minion(6, 7, Buf.Vampire));
            vampire.Live = 3;
            Place(logic, Top, 0, Minion(0, 10));
            Place(logic, Top, 1, Minion(0, 10));

            logic.EndTurn();

            // After dealing damage the berserk's attack grows from 2 to 3. The vampire deals 6 and
            // would reach 3 + 6 = 9, but it stops at its full 7.
            Assert.Equal(3, berserk.Attack);
            Assert.Equal(7, vampire.Live);
        }

        [Fact]
        public void PrayAndGenerate_AddManaOnTheOwnersTurn()
        {
            var logic = NewGame(Top);
            Place(logic, Bottom, 0, Minion(0, 5, Buf.Pray));
            Place(logic, Bottom, 1, Minion(0, 5, Buf.Generate));

            logic.EndTurn();

            // Bottom's mana is expected to grow from 10 to 15 once its turn begins.
            Assert.Equal(10 + 2 + 1 + 2, logic.State.BottomMana);
        }

        [Fact]
        public void Animated_RevivalBalanceForcesOrDenies_AndTheRevivedTakeAFreeSlotToTheRight()
        {
            // Builds a game where Top's Animated minion in the given slot dies to an attack of 1,
            // with AnimateTop set to the given balance. A second Top minion stands in slot 1 only
            // when the kill is in slot 0.
            Func<int, int, Logic> kill = (balance, slot) =>
            {
                var logic = NewGame();
                logic.State.AnimateTop = balance;
                Place(logic, Bottom, slot, Minion(1, 9));
                Place(logic, Top, slot, Minion(0, 1, Buf.Animated));
                if (slot == 0)
                    Place(logic, Top, 1, Minion(0, 9));
                logic.EndTurn();
                return logic;
            };

            // A balance of -2 forces the revival. The Animate change has Value 2, the first free
            // slot to the right, and after the left shift the revived minion, with 1 life, sits at
            // index 1. The balance returns to 0 and the grave stays empty.
            var forced = kill(-2, 0);
            Assert.Contains(forced.Changes, c => c.ChangeType == StateChangeType.Animate && c.Value == 2);
            Assert.Equal((1, 0), (forced.State.TopMinions[1].Live, forced.State.AnimateTop));
            Assert.Empty(forced.State.TopGrave);

            // A balance of 2 denies the revival, so the minion goes to the grave and the balance
            // drops to 0. Index 1 is empty because the slot-1 minion shifted left.
            var denied = kill(2, 0);
            Assert.Equal((1, 0), (denied.State.TopGrave.Count, denied.State.AnimateTop));
            Assert.Null(denied.State.TopMinions[1]);

            // Slot 5 is the last, so there is no free slot to the right. The minion stays in the
            // grave and the balance stays at -2.
            var noRoom = kill(-2, 5);
            Assert.Single(noRoom.State.TopGrave);
            Assert.Equal(-2, noRoom.State.AnimateTop);
        }

        [Fact]
        public void ShapeShift_ADruidDoublesByNight_AndIsHalvedByDay()
        {
            var logic = NewGame(Top);
            var druidCard = Minion(2, 4, Buf.ShapeShift);
            druidCard.Face = "Druid";
            var druid = Place(logic, Bottom, 0, druidCard);
            var other = Place(logic, Bottom, 1, Minion(2, 4, Buf.ShapeShift));
            druid.Live = 3;

            logic.EndTurn();
            // When the turn passes and night falls, only the card whose face is Druid doubles:
            // attack 2 to 4, life 3 to 6, full life 4 to 8.
            Assert.Equal((4, 6, 8), (druid.Attack, druid.Live, druid.SettingsLive));
            Assert.Equal((2, 4), (other.Attack, other.Live));

            // Two more turn ends bring day back, which halves the druid to 2, 3 and 4.
            logic.EndTurn();
            logic.EndTurn();
            Assert.Equal((2, 3, 4), (druid.Attack, druid.Live, druid.SettingsLive));
        }

        [Fact]
        public void Disappear_LeavesTheBoardByDay_AndComesBackAtNight()
        {
            var logic = NewGame(Top, DayLightState.Night);
            var ghost = Place(logic, Bottom, 0, Minion(0, 5, Buf.Disappear));

            // Day comes, so the ghost leaves slot 0 for Bottom's stack. Two turns later it is
            // night again, and the same object returns to slot 0.
            logic.EndTurn();
            Assert.Null(logic.State.BottomMinions[0]);
            Assert.Equal(new[] { ghost }, logic.State.BottomStack);

            logic.EndTurn();
            logic.EndTurn();
            Assert.Same(ghost, logic.State.BottomMinions[0]);
            Assert.Empty(logic.State.BottomStack);
        }

        [Fact]
        public void IceBlock_TakesOneOffTheFirstHitAndBreaks()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(3, 9, Buf.TripleAttack));
            var frozen = Place(logic, Top, 0, Minion(0, 10, Buf.IceBlock));

            logic.EndTurn();

            // Only the first of the three hits is cut by one: 10 - 2 - 3 - 3 = 2. The ice block is
            // then gone, leaving an empty list, not null.
            Assert.Equal(10 - 2 - 3 - 3, frozen.Live);
            Assert.Empty(frozen.Bufs);
        }

        [Fact]
        public void Silverbow_KillsUndeadOutright_AndHitsOthersNormally()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(1, 9, Buf.Silverbow));
            Place(logic, Bottom, 1, Minion(1, 9, Buf.Silverbow));
            var undead = Place(logic, Top, 0, Typed(Minion(0, 50), AttackType.Physical, CardType.Undead));
            var human = Place(logic, Top, 1, Minion(0, 50));

            logic.EndTurn();

            // Silverbow kills the 50-life undead outright, but the human takes only the attack of
            // 1.
            Assert.Equal(new[] { undead.Card.Id }, Ids(logic.State.TopGrave));
            Assert.Equal(49, human.Live);
        }

        [Fact]
        public void GameOver_ByLethalAttack_ByExhaustedCardsAheadOfLife_AndFromTurnFortyByLifeLoss()
        {
            var lethal = NewGame();
            Place(lethal, Bottom, 0, Minion(5, 9));
            lethal.State.TopLive = 5;
            // Top's slot 0 is empty, so the attack of 5 reaches Top's 5 life. The game ends with
            // Bottom winning and the turn still Bottom's.
            lethal.EndTurn();
            Assert.Equal((true, Bottom, Bottom), (lethal.State.GameOver, lethal.State.Winner, lethal.State.Turn));

            var exhausted = NewGame();
            exhausted.State.TopDeck.Clear();
            // Both sides still have 20 life, yet Top, whose deck is empty, is expected to lose
            // with its life set to 0.
            exhausted.KillCurrentPlayer();
            Assert.Equal((Bottom, 0), (exhausted.State.Winner, exhausted.State.TopLive));

            var late = NewGame();
            late.State.TurnNumber = 39;
            late.State.TopLive = 1;
            late.State.BottomLive = 5;
            // Ending turn 39 makes both sides lose life: Top falls from 1 to 0 and Bottom from 5
            // to 3, so Bottom wins.
            late.EndTurn();
            Assert.Equal((0, 3), (late.State.TopLive, late.State.BottomLive));
            Assert.Equal(Bottom, late.State.Winner);
        }

        [Fact]
        public void Factories_ThrowOnAnUnknownSpellArtefactOrBuf_AndOnATargetForASpellWithoutOne()
        {
            var logic = NewGame();
            Place(logic, Bottom, 0, Minion(1, 9, Buf.Curse));
            Place(logic, Top, 0, Minion(0, 9));

            // The cards in order: a spell with no Magic value, an artefact with no artefact
            // chosen, and IceSpikes given a target slot. Each throws ApplicationException.
            Assert.Throws<ApplicationException>(() => logic.PlayCard(InHand(logic, new Card() { Id = 1, CardType = CardType.Magic })));
            Assert.Throws<ApplicationException>(() => logic.PlayCard(InHand(logic, new Card() { Id = 2, CardType = CardType.Artifact, TargetType = CastTargetType.FriendlyMinion }), 0));
            Assert.Throws<ApplicationException>(() => logic.PlayCard(InHand(logic, new Card() { Id = 3, CardType = CardType.Magic, Magic = Magic.Magic.IceSpikes }), 0));
            // The Curse buf on Bottom's attacker makes the attack in EndTurn throw.
            Assert.Throws<ApplicationException>(() => logic.EndTurn());
        }
    }
}
