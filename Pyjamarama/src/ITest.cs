/*
 * Script condition contract: it states its data byte count and tests the game against those bytes.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama
{
    public interface ITest
    {
        int TestDataSize { get; }
        bool Test(IGameContainer game, IList<byte> data);
    }
}
