/*
 * Condition that is true while LiftCount is above zero, so any positive count, starting from
 * ActionLiftOn's 4, passes.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestLiftOn : ITest
    {
        public TestLiftOn()
        {
        }

        public bool Test(IGameContainer game, IList<byte> data)
        {
            return game.Flags[FlagsNames.LiftCount].Value > 0;
        }

        public int TestDataSize
        {
            get { return 0; }
        }
    }
}
