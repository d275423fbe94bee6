/*
 * Turns the buf values on a minion into behavior objects. GetAll walks the minion's Bufs in order
 * and asks GetLogic for one new BufLogic per entry. GetLogic maps each Buf value to its concrete
 * subclass and binds it to the shared Logic parent and the minion through SetParent before handing
 * it back. Instances are created anew on every call, so nothing is cached between calls, and a buf
 * listed twice yields two separate logic objects. A Buf value with no matching case aborts the
 * whole GetAll call with an exception rather than being skipped.
 */
using System;
using System.Collections.Generic;
using CCGCommonEntities;
using CCGCommonEntities.Bufs;
using CCGCommonEntities.Bufs.Logic;

namespace CCGCommonEntities.Bufs
{
    /// <summary>
    /// Stateless factory: it has no fields, and both of its methods are static.
    /// </summary>
    class BufLogicFactory
    {
        /// <summary>
        /// Returns the logics in the same order as mn.Bufs, so a caller that runs hooks in list
        /// order sees them in the order the bufs were stored. For example, Bufs {Block, Flying}
        /// gives [BlockLogic, FlyingLogic], each already parented to parent and mn.
        /// </summary>
        internal static List<BufLogic> GetAll(CCGCommonEntities.Logic parent, Minion mn)
        {
            var logics = new List<BufLogic>();

            // A minion with no buf list yields an empty list rather than null, so callers can
            // iterate the result without a null check.
            if (mn.Bufs == null)
                return logics;

            // Each buf is resolved on its own, so the same Buf value appearing twice produces two
            // independent logic objects that will both act.
            foreach (var b in mn.Bufs)
            {   
                var logic = GetLogic(parent, mn, b);
                if (logic != null)
                    logics.Add(logic);
            }

            return logics;
        }

        /// <summary>
        /// Builds a fresh object for one Buf value. The numbered tiers of a buf (for example Burn
        /// through Burn4 or Block through Block3) each get their own class rather than one class
        /// with a parameter.
        /// </summary>
        private static BufLogic GetLogic(CCGCommonEntities.Logic parent, Minion mn, Buf buf)
        {
            BufLogic logic = null;
            switch (buf)
            {
                case Buf.Regenerate:
                    logic = new RegenerateLogic();
                    break;
                case Buf.Regenerate2:
                    logic = new Regenerate2Logic();
                    break;
                case Buf.Regenerate3:
                    logic = new Regenerate3Logic();
                    break;
                case Buf.Heal:
                    logic = new HealLogic();
                    break;
                case Buf.Heal2:
                    logic = new Heal2Logic();
                    break;
                case Buf.Heal3:
                    logic = new Heal3Logic();
                    break;
                case Buf.Archery:
                    logic = new ArcheryLogic();
                    break;
                case Buf.Block:
                    logic = new BlockLogic();
                    break;
                case Buf.Block2:
                    logic = new Block2Logic();
                    break;
                case Buf.Block3:
                    logic = new Block3Logic();
                    break;
                case Buf.Cavalry:
                    logic = new CavalryLogic();
                    break;
                case Buf.Pikeman:
                    logic = new PikemanLogic();
                    break;
                case Buf.Infantry:
                    logic = new InfantryLogic();
                    break;
                case Buf.Necromancy:
                    logic = new NecromancyLogic();
                    break;
                case Buf.Silverbow:
                    logic = new SilverbowLogic();
                    break;
                case Buf.Animated:
                    logic = new AnimateLogic();
                    break;
                case Buf.Animated2:
                    logic = new Animate2Logic();
                    break;
                case Buf.Burn:
                    logic = new BurnLogic();
                    break;
                case Buf.Burn2:
                    logic = new Burn2Logic();
                    break;
                case Buf.Burn3:
                    logic = new Burn3Logic();
                    break;
                case Buf.Burn4:
                    logic = new Burn4Logic();
                    break;
                case Buf.Burned:
                    logic = new BurnedLogic();
                    break;
                case Buf.Burned2:
                    logic = new Burned2Logic();
                    break;
                case Buf.Burned3:
                    logic = new Burned3Logic();
                    break;
                case Buf.Burned4:
                    logic = new Burned4Logic();
                    break;
                case Buf.Berserk:
                    logic = new BerserkLogic();
                    break;
                case Buf.Berserk2:
                    logic = new Berserk2Logic();
                    break;
                case Buf.Berserk3:
                    logic = new Berserk3Logic();
                    break;
                case Buf.Pray:
                    logic = new PrayLogic();
                    break;
                case Buf.Generate:
                    logic = new GenerateLogic();
                    break;
                case Buf.Immune:
                    logic = new ImmuneLogic();
                    break;
                case Buf.Lightening:
                    logic = new LighteningLogic();
                    break;
                case Buf.Lightening2:
                    logic = new Lightening2Logic();
                    break;
                case Buf.Lightening3:
                    logic = new Lightening3Logic();
                    break;
                case Buf.Retaliate:
                    logic = new RetaliateLogic();
                    break;
                case Buf.TripleAttack:
                    logic = new TripleAttackLogic();
                    break;
                case Buf.DoubleAttack:
                    logic = new DoubleAttackLogic();
                    break;
                case Buf.Flying:
                    logic = new FlyingLogic();
                    break;
                case Buf.BeastHunter:
                    logic = new BeastHunterLogic();
                    break;
                case Buf.Poisoned:
                    logic = new PoisonedLogic();
                    break;
                case Buf.Poisoned2:
                    logic = new Poisoned2Logic();
                    break;
                case Buf.Poisoned3:
                    logic = new Poisoned3Logic();
                    break;
                case Buf.ShapeShift:
                    logic = new ShapeShiftLogic();
                    break;
                case Buf.Vampire:
                    logic = new VampireLogic();
                    break;
                case Buf.Disappear:
                    logic = new DisappearLogic();
                    break;
                case Buf.IceBlock:
                    logic = new IceBlockLogic();
                    break;
                case Buf.IceBlock2:
                    logic = new IceBlock2Logic();
                    break;
                case Buf.IceBlock3:
                    logic = new IceBlock3Logic();
                    break;
                case Buf.IceBlockDefence:
                    logic = new IceBlockDefenceLogic();
                    break;
                case Buf.IceBlockDefence2:
                    logic = new IceBlockDefence2Logic();
                    break;
                case Buf.IceBlockDefence3:
                    logic = new IceBlockDefence3Logic();
                    break;
                // Any Buf member not listed above, including a newly added enum member that has no
                // case here, throws ApplicationException. GetAll does not catch it, so one unknown
                // buf prevents the whole list from being built.
                default:
                    throw new ApplicationException("Invalid buf logic + " + buf);
            }

            // Binds the logic to parent and mn before any caller receives it, so its hooks already
            // have their owning Logic and minion when first invoked.
            if (logic != null)
                logic.SetParent(parent, mn);

            return logic;
        }
    }
}
