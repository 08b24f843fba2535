/*
 * Condition that is true when LiftCount equals 0, which four ActionLiftCountdown calls reach from
 * ActionLiftOn's starting value of 4.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestLiftOff : ITest
    {
        public TestLiftOff()
        {
        }

        public bool Test(IGameContainer game, IList<byte> data)
        {
            return game.Flags[FlagsNames.LiftCount].Value == 0;
        }

        public int TestDataSize
        {
            get { return 0; }
        }
    }
}
