/*
 * Action that stores its single data byte in the LiftFloor flag, which TestLiftLocation compares
 * with its own byte. It always returns true.
 */
using System.Collections.Generic;
using System;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionMoveLift : IAction
    {
        public ActionMoveLift()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.LiftFloor].Value = data[0];
            return true;
        }

        public int DataSize
        {
            get { return 1; }
        }
    }
}
