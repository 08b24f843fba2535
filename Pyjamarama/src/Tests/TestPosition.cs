/*
 * Condition that is true when the living, enabled person stands in a box around the two data bytes
 * (x, y), wider horizontally than vertically.
 */
using System.Collections.Generic;
using System.Drawing;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestPosition: ITest
    {
        const int DataX = 0;
        const int DataY = 1;

        public TestPosition()
        {
        }

        int ITest.TestDataSize
        {
            get { return 2; }
        }

        bool ITest.Test(IGameContainer game, IList<byte> data)
        {
            bool res = false;
            if (!game.Person.IsDead && !game.Person.Disabled)
            {
                Point p = game.Person.Position;
                int x = data[DataX];
                int y = data[DataY];
                // The box is 16 pixels wide and 6 high; for a target of (100, 50), X from 92 to
                // 107 and Y from 47 to 52 match.
                if (p.X >= x - 8 && p.X < x + 8 &&
                    p.Y >= y - 3 && p.Y < y + 3)
                    res = true;
            }
            return res;
        }
    }
}
