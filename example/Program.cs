using System;
using CCGCommonEntities;
using CCGCommonEntities.AI;
using CCGCommonEntities.StandAlone;

namespace Example
{
    /// <summary>
    /// Plays both demo decks the way the game client's stand-alone mode does: the random computer
    /// opponent moves for both sides until the game is over.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Play("Healers", Demo.CreateHealersDeck());
            Play("4Spears", Demo.Create4SpearsDeck());
        }

        private static void Play(string deck, State state)
        {
            var logic = new RandomLogic(state);
            logic.StartGame();
            while (!logic.State.GameOver)
            {
                logic.RandomMove();
            }

            foreach (var change in logic.Changes)
            {
                Console.WriteLine("{0} {1} {2} {3}", change.ChangeType, change.Side, change.Index, change.Value);
            }

            Console.WriteLine("{0}: winner {1}, turn {2}, {3}", deck, logic.State.Winner, logic.State.TurnNumber, logic.State);
        }
    }
}
