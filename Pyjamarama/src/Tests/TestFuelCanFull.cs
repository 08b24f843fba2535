/*
 * Condition that is true only when the FuelCan flag is exactly 1, the value ActionFillFuelCan
 * sets. It reads no data bytes.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestFuelCanFull : ITest
    {
        public TestFuelCanFull()
        {
        }

        int ITest.TestDataSize
        {
            get { return 0; }
        }

        bool ITest.Test(IGameContainer game, IList<byte> data)
        {
            return game.Flags[FlagsNames.FuelCan].Value == 1;
        }
    }
}
