/*
 * Condition for pick-ups: true when the person is alive, not disabled, has not just picked
 * something up, and stands in a small box around the two data bytes (x, y).
 */
using System.Collections.Generic;
using System.Drawing;
using Pyjamarama.Game;

namespace Pyjamarama.Tests
{
    public class TestPickupPosition: ITest
    {
        const int DataX = 0;
        const int DataY = 1;

        public TestPickupPosition()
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
                // The box is half-open and 6 pixels each way; for a target x of 100, the person's
                // X must be from 97 to 102.
                if (!game.Person.JustPickedUp &&
                    p.X >= x - 3 && p.X < x + 3 &&
                    p.Y >= y - 3 && p.Y < y + 3)
                    res = true;
            }
            return res;
        }
    }
}
