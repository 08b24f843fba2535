/*
 * Condition that is true when the HelpSwitch flag is 0, as set by ActionHelpOff. It reads no data
 * bytes.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestHelpOff : ITest
    {
        public TestHelpOff()
        {
        }

        public bool Test(IGameContainer game, IList<byte> data)
        {
            return game.Flags[FlagsNames.HelpSwitch].Value == 0;
        }

        public int TestDataSize
        {
            get { return 0; }
        }
    }
}
