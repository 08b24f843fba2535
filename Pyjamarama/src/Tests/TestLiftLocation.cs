/*
 * Condition that is true when the LiftFloor flag, set by ActionMoveLift, equals the test's single
 * data byte.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestLiftLocation : ITest
    {
        public TestLiftLocation()
        {
        }

        public bool Test(IGameContainer game, IList<byte> data)
        {
            return game.Flags[FlagsNames.LiftFloor].Value == data[0];
        }

        public int TestDataSize
        {
            get { return 1; }
        }
    }
}
