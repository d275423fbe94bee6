/*
 * Defines the behavior behind each minion buf as a subclass of BufLogic that overrides only the
 * hooks it needs. These hooks are attack modifiers for the attacker, damage modifiers for the
 * defender, OnDamage, the owner's start of turn, day/night and spawn hooks, and the Animate and
 * AttackTimes properties. Effects are mostly reported by passing StateChange records to AddChange,
 * and the modifiers also return an adjusted number. Numbered variants repeat the base rule with a
 * larger constant. Burn-type bufs place a Burned-type buf on the opposing minion, whose own logic
 * deals fire damage each turn. IceBlockDefence-type bufs place an IceBlock-type buf that removes
 * itself the first time it modifies damage.
 */
using System;
using System.Linq;

namespace CCGCommonEntities.Bufs.Logic
{
    /// <summary>
    /// Rolls whether the minion animates: 25 percent by day and 45 at any other daylight state,
    /// with Halloween weather overriding daylight.
    /// </summary>
    class Animate2Logic : BufLogic
    {
        internal override bool Animate
        {
            get {
                // Under Halloween2 the threshold is 110, which every roll from Next(0, 100) falls
                // below, so the property is then always true.
                int percent = State.DayLight == DayLightState.Day ? 25 : 45;
                if (State.Weather == Weathers.Weather.Halloween)
                    percent = 96;
                else if (State.Weather == Weathers.Weather.Halloween2)
                    percent = 110;

                // Next(0,100) gives 0..99, so it is below percent in exactly percent cases out of
                // 100.
                return random.Next(0, 100) < percent;
            }
        }
    }

    /// <summary>
    /// Weaker tier with the same shape as Animate2Logic: 15 percent by day, 25 otherwise, 85 under
    /// Halloween and 95 under Halloween2. Unlike the stronger tier, it can still fail in any
    /// weather.
    /// </summary>
    class AnimateLogic : BufLogic
    {
        internal override bool Animate
        {
            get {
                int percent = State.DayLight == DayLightState.Day ? 15 : 25;
                if (State.Weather == Weathers.Weather.Halloween)
                    percent = 85;
                else if (State.Weather == Weathers.Weather.Halloween2)
                    percent = 95;

                return random.Next(0, 100) < percent;
            }
        }
    }

    /// <summary>
    /// Doubles the attack against a defender carrying the Infantry or Flying buf, for example 3
    /// becomes 6. It reports DoubleDamage on the defender's side, which is attackerSide.Other(). A
    /// defender with no buf list or neither buf gets the attack unchanged.
    /// </summary>
    class ArcheryLogic : BufLogic
    {
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender.Bufs != null && (defender.Bufs.Any(b => b == Buf.Infantry) || defender.Bufs.Any(b => b == Buf.Flying)))
            {
                AddChange(new StateChange() { Side = attackerSide.Other(), ChangeType = StateChangeType.DoubleDamage, Index = defenderIndex });
                return initialAttack * 2;
            }
            else
                return initialAttack;
        }
    }

    /// <summary>
    /// Against a Beast defender the attack becomes int.MaxValue and a OneShot change is reported on
    /// the defender's side; any other defender keeps the initial attack. FlyingLogic checks for a
    /// BeastHunter attacker separately.
    /// </summary>
    class BeastHunterLogic : BufLogic
    {
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender.CardType == CardType.Beast) {

                AddChange(new StateChange() { Side = attackerSide.Other(), ChangeType = StateChangeType.OneShot, Index = defenderIndex });
                return int.MaxValue;
            }
            else
                return initialAttack;
        }
    }

    /// <summary>
    /// When this minion takes damage, it reports an AttackGain whose Value is the new absolute
    /// attack, computed from the attack read at that moment: attack 4 reports 6. An empty slot at
    /// index produces nothing.
    /// </summary>
    class Berserk2Logic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            var p = GetPlayer(side);
            var m = p.Minions[index];
            if (m != null)
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.AttackGain, Side = side, Value = m.Attack + 2, Amount = 1, Index = index });
            }
        }
    }

    /// <summary>
    /// Same rule as Berserk2Logic with a gain of 3, so attack 4 reports 7.
    /// </summary>
    class Berserk3Logic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            var p = GetPlayer(side);
            var m = p.Minions[index];
            if (m != null)
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.AttackGain, Side = side, Value = m.Attack + 3, Amount = 1, Index = index });
            }
        }
    }

    /// <summary>
    /// Lowest tier of the berserk rule: attack 4 reports 5 on each damage event.
    /// </summary>
    class BerserkLogic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            var p = GetPlayer(side);
            var m = p.Minions[index];
            if (m != null)
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.AttackGain, Side = side, Value = m.Attack + 1, Amount = 1, Index = index });
            }
        }
    }

    /// <summary>
    /// Physical attacks lose 2 damage, floored at 0: 5 becomes 3, and 1 becomes 0. BlockDamage is
    /// reported for every physical hit, even one reduced to zero. Non-physical attacks pass
    /// through, and no change is reported.
    /// </summary>
    class Block2Logic : BufLogic
    {
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            if (attackType.IsPhysical())
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.BlockDamage, Side = side, Index = index });
                return initialDamage - 2 < 0 ? 0 : initialDamage - 2;
            }
            else
                return initialDamage;
        }
    }

    /// <summary>
    /// Three-point tier of the block rule: 2 incoming physical damage gives 0, and 7 gives 4.
    /// </summary>
    class Block3Logic : BufLogic
    {
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            if (attackType.IsPhysical())
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.BlockDamage, Side = side, Index = index });
                return initialDamage - 3 < 0 ? 0 : initialDamage - 3;
            }
            else
                return initialDamage;
        }
    }

    /// <summary>
    /// One-point tier: a physical hit of 4 becomes 3.
    /// </summary>
    class BlockLogic : BufLogic
    {
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            if (attackType.IsPhysical())
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.BlockDamage, Side = side, Index = index });
                return initialDamage - 1 < 0 ? 0 : initialDamage - 1;
            }
            else
                return initialDamage;
        }
    }

    /// <summary>
    /// Looks up the opposing minion in the same slot index and applies Burned2 to it through
    /// ApplyDOT; an empty opposing slot gets nothing.
    /// </summary>
    class Burn2Logic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            var op = GetOpositePlayer(side);
            var m = op.Minions[index];
            if (m != null)
            {
                // A lingering Burned is removed only when ApplyDOT returns true, so the stronger
                // burn replaces the weaker one instead of both ticking each turn.
                if (ApplyDOT(Buf.Burned2, OtherSide(side), index))
                {
                    if (m.Bufs != null && m.Bufs.Contains(Buf.Burned))
                    {
                        AddChange(new StateChange() { ChangeType = StateChangeType.BufRemove, Side = OtherSide(side), Value = (int)Buf.Burned, Index = index });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies Burned3 and, if that succeeds, removes Burned and Burned2 from the target. Each
    /// removal is reported only when that buf is present.
    /// </summary>
    class Burn3Logic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            var op = GetOpositePlayer(side);
            var m = op.Minions[index];
            if (m != null)
            {
                if (ApplyDOT(Buf.Burned3, OtherSide(side), index))
                {
                    if (m.Bufs != null)
                    {
                        if (m.Bufs.Contains(Buf.Burned))
                        {
                            AddChange(new StateChange() { ChangeType = StateChangeType.BufRemove, Side = OtherSide(side), Value = (int)Buf.Burned, Index = index });
                        }

                        if (m.Bufs.Contains(Buf.Burned2))
                        {
                            AddChange(new StateChange() { ChangeType = StateChangeType.BufRemove, Side = OtherSide(side), Value = (int)Buf.Burned2, Index = index });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Top burn tier: after a successful Burned4, a removal is reported for whichever of Burned,
    /// Burned2 and Burned3 the target carries.
    /// </summary>
    class Burn4Logic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            var op = GetOpositePlayer(side);
            var m = op.Minions[index];
            if (m != null)
            {
                if (ApplyDOT(Buf.Burned4, OtherSide(side), index))
                {
                    if (m.Bufs != null)
                    {
                        if (m.Bufs.Contains(Buf.Burned))
                        {
                            AddChange(new StateChange() { ChangeType = StateChangeType.BufRemove, Side = OtherSide(side), Value = (int)Buf.Burned, Index = index });
                        }

                        if (m.Bufs.Contains(Buf.Burned2))
                        {
                            AddChange(new StateChange() { ChangeType = StateChangeType.BufRemove, Side = OtherSide(side), Value = (int)Buf.Burned2, Index = index });
                        }

                        if (m.Bufs.Contains(Buf.Burned3))
                        {
                            AddChange(new StateChange() { ChangeType = StateChangeType.BufRemove, Side = OtherSide(side), Value = (int)Buf.Burned3, Index = index });
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// At its owner's start of turn, the burned minion reports MinionBurned and then takes 2 fire
    /// damage. The Immune buf is tested here because ImmuneLogic zeroes only Magic damage, and this
    /// damage is Fire.
    /// </summary>
    class Burned2Logic : BufLogic
    {
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            if (m.Bufs != null && m.Bufs.Contains(Buf.Immune))
                return;

            AddChange(new StateChange() { ChangeType = StateChangeType.MinionBurned, Side = side, Index = index });
            DamageMinion(AttackType.Fire, 2, side, index, false, false, 1000);
        }
    }

    /// <summary>
    /// Three-damage tier of the burn tick, with the same Immune skip.
    /// </summary>
    class Burned3Logic : BufLogic
    {
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            if (m.Bufs != null && m.Bufs.Contains(Buf.Immune))
                return;

            AddChange(new StateChange() { ChangeType = StateChangeType.MinionBurned, Side = side, Index = index });
            DamageMinion(AttackType.Fire, 3, side, index, false, false, 1000);
        }
    }

    /// <summary>
    /// Four-damage tier of the burn tick, with the same Immune skip.
    /// </summary>
    class Burned4Logic : BufLogic
    {
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            if (m.Bufs != null && m.Bufs.Contains(Buf.Immune))
                return;

            AddChange(new StateChange() { ChangeType = StateChangeType.MinionBurned, Side = side, Index = index });
            DamageMinion(AttackType.Fire, 4, side, index, false, false, 1000);
        }
    }

    /// <summary>
    /// One-damage tier of the burn tick; an Immune minion takes nothing and reports no
    /// MinionBurned.
    /// </summary>
    class BurnedLogic : BufLogic
    {
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            if (m.Bufs != null && m.Bufs.Contains(Buf.Immune))
                return;

            AddChange(new StateChange() { ChangeType = StateChangeType.MinionBurned, Side = side, Index = index });
            DamageMinion(AttackType.Fire, 1, side, index, false, false, 1000);
        }
    }

    /// <summary>
    /// Applies Burned to the opposing minion in the same slot, except when that minion already has
    /// Burned2. Unlike the higher tiers, it removes no other burn.
    /// </summary>
    class BurnLogic : BufLogic
    {
        internal override void OnDamage(PlayerSide side, int index, int damage)
        {
            var op = GetOpositePlayer(side);
            var m = op.Minions[index];
            if (m != null)
            {
                if (m.Bufs != null && m.Bufs.Contains(Buf.Burned2))
                    return;

                ApplyDOT(Buf.Burned, OtherSide(side), index);
            }
        }
    }

    /// <summary>
    /// Doubles the attack against Archery defenders. PikemanLogic doubles against Cavalry, and
    /// ArcheryLogic doubles against Infantry and Flying.
    /// </summary>
    class CavalryLogic : BufLogic
    {
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender.Bufs != null && defender.Bufs.Any(b => b == Buf.Archery))
            {
                AddChange(new StateChange() { Side = attackerSide.Other(), ChangeType = StateChangeType.DoubleDamage, Index = defenderIndex });
                return initialAttack * 2;
            }
            else
                return initialAttack;
        }
    }

    /// <summary>
    /// Keeps the minion off the board by day. Spawning by day or reaching day reports MoveToStack
    /// for its slot, and at night while in the stack it reports MoveFromStack.
    /// </summary>
    class DisappearLogic : BufLogic
    {
        internal override void OnSpawnAtDay(PlayerSide side, Minion m, int index)
        {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.MoveToStack,
                Side = side,
                Index = index
            });
        }

        internal override void OnDay(PlayerSide side, Minion m, int index)
        {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.MoveToStack,
                Side = side,
                Index = index
            });
        }

        /// <summary>
        /// The return slot comes from the owner's GetSpawnIndex at that moment, not from the slot
        /// the minion left, and the card id identifies which stacked card comes back.
        /// </summary>
        internal override void OnNightInStack(PlayerSide side, Minion m)
        {
            AddChange(new StateChange()
            {
                ChangeType = StateChangeType.MoveFromStack,
                Side = side,
                CardId = m.Card.Id,
                Index = GetPlayer(side).GetSpawnIndex()
            });
        }
    }

    /// <summary>
    /// Overrides no hook; AttackTimes reports 2 for minions with this buf.
    /// </summary>
    class DoubleAttackLogic : BufLogic
    {
        internal override int AttackTimes { get { return 2; } }
    }

    /// <summary>
    /// Decides how much damage a flying minion takes from one hit.
    /// </summary>
    class FlyingLogic : BufLogic
    {
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            // A hit can land only if its attack type can damage flyers or the attacker itself has
            // Flying; with a null attacker, the attack type alone decides.
            bool attckedWithArea = attackType.CanDamageFlying() || (attacker != null && attacker.Bufs != null && attacker.Bufs.Contains(Buf.Flying));
            // This check comes before the fly-away check, so a BeastHunter attacker that does not
            // fly still hits a Beast in this slot. It deals exactly the target's current live,
            // whatever the initial damage: a Beast with 7 live takes 7.
            if (attacker != null && attacker.Bufs != null && attacker.Bufs.Contains(Buf.BeastHunter))
            {
                var m = GetPlayer(side).Minions[index];
                if (m != null && m.CardType == CardType.Beast)
                {
                    return m.Live;
                }
            }

            if (attckedWithArea)
            {
                return initialDamage;
            }
            else
            {
                // Any other attack misses completely: FlyAwayFromDamage is reported and the damage
                // is 0.
                AddChange(new StateChange() { ChangeType = StateChangeType.FlyAwayFromDamage, Side = side, Index = index });
                return 0;
            }
        }
    }

    class GenerateLogic : BufLogic
    {
        /// <summary>
        /// At its owner's start of turn, reports GenerateMana on this minion's slot and then a Mana
        /// change whose Value is the new total. That total is the mana read now plus 2, so 3
        /// becomes 5.
        /// </summary>
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            var p = GetPlayer(side);
            AddChange(new StateChange() { Side = side, ChangeType = StateChangeType.GenerateMana, Index = index });
            AddChange(new StateChange() { Side = side, ChangeType = StateChangeType.Mana, Value = p.Mana + 2 });
        }
    }

    class Heal2Logic : BufLogic
    {
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            var p = GetPlayer(side);
            // Picks the non-null own minion missing the most live. OrderByDescending is stable, so
            // among equally hurt minions the first in slot order wins. First() throws if every
            // slot is null.
            var minionToHeal = p.Minions.Where(mn => mn != null).OrderByDescending(mn => mn.SettingsLive - mn.Live).First();
            var heal = 2 + wl.HealingBonus;
            // Healing is capped at the missing live: with SettingsLive 5, Live 4 and a bonus of 0,
            // 2 is cut to 1, so Value is 5 and Amount is 1.
            if (heal + minionToHeal.Live > minionToHeal.SettingsLive)
            {
                heal = minionToHeal.SettingsLive - minionToHeal.Live;
            }

            // Nothing is reported when heal ends at zero or below, for example when even the most
            // hurt minion is at full live.
            if (heal > 0)
            {
                // IndexOf recovers the slot of the chosen minion, while IndexBy carries the
                // healer's own slot.
                var healPosition = p.Minions.IndexOf(minionToHeal);
                AddChange(new StateChange() { ChangeType = StateChangeType.MinionHeal, Side = side, Value = minionToHeal.Live + heal, Amount = heal, Index = healPosition, IndexBy = index });
            }
        }
    }

    class Heal3Logic : BufLogic
    {
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            var p = GetPlayer(side);
            // Same target choice as Heal2Logic: the most hurt minion, with the first in slot order
            // winning ties.
            var minionToHeal = p.Minions.Where(mn => mn != null).OrderByDescending(mn => mn.SettingsLive - mn.Live).First();
            // Base heal of 3 plus the weather bonus, capped below at the missing live: a minion at
            // 2 of 6 gets 3 and ends at 5.
            var heal = 3 + wl.HealingBonus;
            if (heal + minionToHeal.Live > minionToHeal.SettingsLive)
            {
                heal = minionToHeal.SettingsLive - minionToHeal.Live;
            }

            if (heal > 0)
            {
                var healPosition = p.Minions.IndexOf(minionToHeal);
                AddChange(new StateChange() { ChangeType = StateChangeType.MinionHeal, Side = side, Value = minionToHeal.Live + heal, Amount = heal, Index = healPosition, IndexBy = index });
            }
        }
    }

    class HealLogic : BufLogic
    {
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            var p = GetPlayer(side);
            // Same target choice as the other heal tiers.
            var minionToHeal = p.Minions.Where(mn => mn != null).OrderByDescending(mn => mn.SettingsLive - mn.Live).First();
            // Base heal of 1 plus the weather bonus; a minion missing 1 with a bonus of 2 is still
            // healed by only 1.
            var heal = 1 + wl.HealingBonus;
            if (heal + minionToHeal.Live > minionToHeal.SettingsLive)
            {
                heal = minionToHeal.SettingsLive - minionToHeal.Live;
            }

            if (heal > 0)
            {
                var healPosition = p.Minions.IndexOf(minionToHeal);
                AddChange(new StateChange() { ChangeType = StateChangeType.MinionHeal, Side = side, Value = minionToHeal.Live + heal, Amount = heal, Index = healPosition, IndexBy = index });
            }
        }
    }

    class IceBlock2Logic : IceBlockLogicBase
    {
        /// <summary>
        /// The block is spent on the first damage it modifies: its removal is reported before the
        /// amount is worked out, for every attack type.
        /// </summary>
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            RemoveBlock(side, Buf.IceBlock2, index);
            // Lightning ignores the reduction, and anything else loses 2, floored at 0 below: 3
            // becomes 1, and 2 becomes 0.
            var block = attackType == AttackType.Lightning ? initialDamage : initialDamage - 2;
            if (block > 0)
                return block;
            else
            {
                return 0;
            }
        }
    }

    class IceBlock3Logic : IceBlockLogicBase
    {
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            // Same spending as IceBlock2Logic; non-Lightning damage loses 3, so 5 becomes 2.
            RemoveBlock(side, Buf.IceBlock3, index);
            var block = attackType == AttackType.Lightning ? initialDamage : initialDamage - 3;
            if (block > 0)
                return block;
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Re-applies IceBlock2 on every change to day or night and on a spawn at either time, so a
    /// block spent in combat is restored at the next change of daylight.
    /// </summary>
    class IceBlockDefence2Logic : IceBlockLogicBase
    {
        internal override void OnSpawnAtDay(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock2, side, m, index);
        }

        internal override void OnDay(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock2, side, m, index);
        }

        internal override void OnSpawnAtNight(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock2, side, m, index);
        }

        internal override void OnNight(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock2, side, m, index);
        }
    }

    /// <summary>
    /// Same trigger schedule as IceBlockDefence2Logic, but applies the IceBlock3 buf.
    /// </summary>
    class IceBlockDefence3Logic : IceBlockLogicBase
    {
        internal override void OnSpawnAtDay(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock3, side, m, index);
        }

        internal override void OnDay(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock3, side, m, index);
        }

        internal override void OnSpawnAtNight(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock3, side, m, index);
        }

        internal override void OnNight(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock3, side, m, index);
        }
    }

    /// <summary>
    /// Same trigger schedule as the other defence tiers, but applies the base IceBlock buf.
    /// </summary>
    class IceBlockDefenceLogic : IceBlockLogicBase
    {
        internal override void OnSpawnAtDay(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock, side, m, index);
        }

        internal override void OnDay(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock, side, m, index);
        }

        internal override void OnSpawnAtNight(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock, side, m, index);
        }

        internal override void OnNight(PlayerSide side, Minion m, int index)
        {
            ApplyBlock(Buf.IceBlock, side, m, index);
        }
    }

    class IceBlockLogic : IceBlockLogicBase
    {
        /// <summary>
        /// One-point tier: the block is removed on this first hit, and non-Lightning damage of 1
        /// becomes 0.
        /// </summary>
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            RemoveBlock(side, Buf.IceBlock, index);
            var block = attackType == AttackType.Lightning ? initialDamage : initialDamage - 1;
            if (block > 0)
                return block;
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Shared helpers for the ice block pair. ApplyBlock switches the minion to the FrostFairyb
    /// shape and adds the buf, and RemoveBlock reports the buf's removal, a spray effect and a
    /// switch back to the FrostFairy shape, in that order.
    /// </summary>
    class IceBlockLogicBase : BufLogic
    {
        protected void RemoveBlock(PlayerSide side, Buf buf, int index)
        {
            AddChange(new StateChange() { ChangeType = StateChangeType.BufRemove, Side = side, Value = (int)buf, Index = index });
            AddChange(new StateChange() { ChangeType = StateChangeType.SpawnEffect, Side = side, Index = index, Value = 200, Amount = 140, SVal = "spray" });
            AddChange(new StateChange() { ChangeType = StateChangeType.ShapeShift, Side = side, Index = index, SVal = "FrostFairy" });
        }

        protected void ApplyBlock(Buf buf, PlayerSide side, Minion m, int index)
        {
            AddChange(new StateChange() { ChangeType = StateChangeType.ShapeShift, Side = side, Index = index, SVal = "FrostFairyb" });
            // The BufAdd is skipped when the buf is already present, so repeated day and night
            // triggers never add a second copy; the shape change is reported every time
            // regardless.
            if (m.Bufs == null || !m.Bufs.Contains(buf))
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.BufAdd, Side = side, Value = (int)buf, Index = index });
            }
        }
    }

    class ImmuneLogic : BufLogic
    {
        /// <summary>
        /// Zeroes only Magic damage and reports Immune; every other attack type passes through
        /// unchanged, which is why the burn and poison tick classes test for Immune themselves.
        /// </summary>
        internal override int DamageModifier(Minion attacker, AttackType attackType, PlayerSide side, int index, int initialDamage)
        {
            if (attackType == AttackType.Magic)
            {
                AddChange(new StateChange() { ChangeType = StateChangeType.Immune, Side = side, Index = index });
                return 0;
            }
            else
                return initialDamage;
        }
    }

    /// <summary>
    /// Has no hooks; the Infantry buf acts only as a marker that ArcheryLogic looks for on the
    /// defender.
    /// </summary>
    class InfantryLogic : BufLogic
    {
    }

    class Lightening2Logic : BufLogic
    {
        /// <summary>
        /// At night, adds 4 to the attack against any non-null defender; by day, or with no
        /// defender, the attack is unchanged.
        /// </summary>
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender != null && State.DayLight == DayLightState.Night)
                return initialAttack + 4;
            else
                return initialAttack;
        }
    }

    class Lightening3Logic : BufLogic
    {
        /// <summary>
        /// Night tier of +6: an attack of 3 becomes 9 at night and stays 3 by day.
        /// </summary>
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender != null && State.DayLight == DayLightState.Night)
                return initialAttack + 6;
            else
                return initialAttack;
        }
    }

    class LighteningLogic : BufLogic
    {
        /// <summary>
        /// Night tier of +2: an attack of 3 becomes 5 at night.
        /// </summary>
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender != null && State.DayLight == DayLightState.Night)
                return initialAttack + 2;
            else
                return initialAttack;
        }
    }

    class NecromancyLogic : BufLogic
    {
        /// <summary>
        /// At its owner's start of turn, picks a random grave entry and reports Resurrect with that
        /// grave position as Index and the necromancer's slot as IndexBy. A missing or empty grave
        /// produces nothing.
        /// </summary>
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            var grave = GetPlayer(side).Grave;
            if (grave == null || !grave.Any())
                return;

            // The modulo maps the roll onto a grave position: with 3 entries, a roll of 10 picks
            // position 1.
            var r = random.Next() % grave.Count;
            AddChange(new StateChange() { ChangeType = StateChangeType.Resurrect, Side = side, Index = r, IndexBy = index });
        }
    }

    class PikemanLogic : BufLogic
    {
        /// <summary>
        /// Doubles the attack against Cavalry defenders and reports DoubleDamage on the defender's
        /// side; other defenders keep the initial attack.
        /// </summary>
        internal override int AttackModifier(PlayerSide attackerSide, int attackerIndex, int defenderIndex, Minion defender, int initialAttack)
        {
            if (defender.Bufs != null && defender.Bufs.Any(b => b == Buf.Cavalry))
            {
                AddChange(new StateChange() { Side = attackerSide.Other(), ChangeType = StateChangeType.DoubleDamage, Index = defenderIndex });
                return initialAttack * 2;
            }
            else
                return initialAttack;
        }
    }

    class Poisoned2Logic : BufLogic
    {
        /// <summary>
        /// Poison counterpart of Burned2Logic: unless the minion is Immune, it reports
        /// MinionPoisoned and takes 2 poison damage at its owner's start of turn.
        /// </summary>
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            if (m.Bufs != null && m.Bufs.Contains(Buf.Immune))
                return;

            AddChange(new StateChange() { ChangeType = StateChangeType.MinionPoisoned, Side = side, Index = index });
            DamageMinion(AttackType.Poison, 2, side, index, false, false, 1000);
        }
    }

    class Poisoned3Logic : BufLogic
    {
        /// <summary>
        /// Three-damage poison tick, skipped entirely for a minion carrying Immune.
        /// </summary>
        internal override void OnMyStartTurn(Weathers.WeatherLogic wl, PlayerSide side, Minion m, int index)
        {
            if (m.Bufs != null && m.Bufs.Contains(Buf.Immune))
                return;

            AddChange(new StateChange() { ChangeType = StateChangeType.MinionPoisoned, Side = side, Index = index });
            DamageMinion(AttackType.Poison, 3, side, index, false, false, 1000);
        }
    }
}
