/*
 * Condition that is true when the person's inventory holds the object whose index is the test's
 * single data byte.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestCarrying : ITest
    {
        const int ObjectIndex = 0;
        
        public TestCarrying()
        {
        }
        
        int ITest.TestDataSize
        {
            get { return 1; }
        }

        bool ITest.Test(IGameContainer game, IList<byte> data)
        {
            return game.Person.Inventory.IsCarrying(data[ObjectIndex]);
        }
    }
}
